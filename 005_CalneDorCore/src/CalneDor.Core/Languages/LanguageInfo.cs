/*
 * Holds a read-only summary of one language: its id, code and name. It is built only as a CSLA
 * child from a LanguageDTO, the same DTO type LanguageEdit loads from. The FetchChild handler
 * passes the DTO to LoadObjectAsync, which copies the three values and ignores the rest of the
 * DTO.
 */
using Csla;
using CalneDor.Core.Languages.DataAccess;
using System;
using System.Threading.Tasks;

namespace CalneDor.Core.Languages
{
    [Serializable]
    public class LanguageInfo : ReadOnlyBase<LanguageInfo>
    {
        #region Properties

        private static readonly PropertyInfo<int> _languageIdProperty = RegisterProperty<int>(nameof(LanguageId));
        private static readonly PropertyInfo<string> _languageCodeProperty = RegisterProperty<string>(nameof(LanguageCode));
        private static readonly PropertyInfo<string> _languageNameProperty = RegisterProperty<string>(nameof(LanguageName));

        /// <summary>
        /// Gets the Language Id property.
        /// </summary>
        public int LanguageId
        {
            get { return GetProperty(_languageIdProperty); }
        }
        /// <summary>
        /// Gets the Language Code property.
        /// </summary>
        public string LanguageCode
        {
            get { return GetProperty(_languageCodeProperty); }
        }
        /// <summary>
        /// Gets the Language Name property.
        /// </summary>
        public string LanguageName
        {
            get { return GetProperty(_languageNameProperty); }
        }
        #endregion

        #region Factory Methods

        /// <summary>
        /// The private constructor means instances exist only through
        /// DataPortal.FetchChildAsync&lt;LanguageInfo&gt;(dto).
        /// </summary>
        private LanguageInfo() { }


        #endregion
        #region Data Access

        [FetchChild]
        private async Task DataPortal_FetchChildAsync(LanguageDTO data)
        {
            await LoadObjectAsync(data);
        }

        /// <summary>
        /// Loading is synchronous and returns Task.CompletedTask, so the async handler above
        /// completes without yielding; only the id, code and name are copied.
        /// </summary>
        private Task LoadObjectAsync(LanguageDTO data)
        {
            LoadProperty(_languageIdProperty, data.LanguageId);
            LoadProperty(_languageCodeProperty, data.LanguageCode);
            LoadProperty(_languageNameProperty, data.LanguageName);
            return Task.CompletedTask;
        }

        #endregion
    }
}
