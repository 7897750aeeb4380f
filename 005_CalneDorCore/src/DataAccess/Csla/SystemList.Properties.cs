using CalneDor.Core.Systems.DataAccess;
using Csla;

namespace CalneDor.Core.Systems
{
    /// <summary>
    /// System list entity read only collection business class that extends CSLA ReadOnlyListBase
    /// </summary>
    public partial class SystemList // Properties
    {
		#region Properties
        #endregion
    }
}
