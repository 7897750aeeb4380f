using System;

namespace CalneDor.Core.Systems.DataAccess
{
    /// <summary>
    /// Data transport object to act as bridge between database table and CSLA object to load and update system.
    /// </summary>
    [Serializable]
    public class SystemDTO
    {
        /// <summary>
        /// Data transport property to act as bridge between database table and CSLA object to load and update system identifier.
        /// </summary>
        public Int32 SystemId { get; set; }
        /// <summary>
        /// Data transport property to act as bridge between database table and CSLA object to load and update software system name.
        /// </summary>
        public String SystemName { get; set; }
        /// <summary>
        /// Data transport property to act as bridge between database table and CSLA object to load and update coding standard identifier.
        /// </summary>
        public Int32 CodingStandardId { get; set; }
        /// <summary>
        /// Data transport property to act as bridge between database table and CSLA object to load and update created at stamp.
        /// </summary>
        public DateTime CreatedAt { get; set; }
        /// <summary>
        /// Data transport property to act as bridge between database table and CSLA object to load and update created by user.
        /// </summary>
        public String CreatedBy { get; set; }
        /// <summary>
        /// Data transport property to act as bridge between database table and CSLA object to load and update updated at stamp.
        /// </summary>
        public DateTime UpdatedAt { get; set; }
        /// <summary>
        /// Data transport property to act as bridge between database table and CSLA object to load and update updated by user.
        /// </summary>
        public String UpdatedBy { get; set; }
    }
}
