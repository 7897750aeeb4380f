/*
 * Read-only record of one declaration type, made of a short id, a code and a name. It is built
 * only through the CSLA child data portal, from a DeclarationTypeDTO that DeclarationTypeList
 * hands over while it loads. The private constructor and the lack of setters keep the values as
 * loaded.
 */
using Csla;
using CalneDor.Core.Design.DataAccess;
using System;

namespace CalneDor.Core.Design
{
  [Serializable]
  public class DeclarationTypeInfo : ReadOnlyBase<DeclarationTypeInfo>
  {
    #region PropertyInfo Declaration

    private static readonly PropertyInfo<short> _declarationTypeIdProperty = RegisterProperty<short>(nameof(DeclarationTypeId));
    private static readonly PropertyInfo<string> _declarationTypeCodeProperty = RegisterProperty<string>(nameof(DeclarationTypeCode));
    private static readonly PropertyInfo<string> _declarationTypeNameProperty = RegisterProperty<string>(nameof(DeclarationTypeName));
    #endregion

    #region Property Getters
    public short DeclarationTypeId => GetProperty(_declarationTypeIdProperty);

    public string DeclarationTypeCode => GetProperty(_declarationTypeCodeProperty);

    public string DeclarationTypeName => GetProperty(_declarationTypeNameProperty);

    #endregion

    #region Constructors
    private DeclarationTypeInfo()
    {

    }
    #endregion

    #region Data Access

    [FetchChild]
    private void DataPortal_FetchChild(DeclarationTypeDTO data)
    {
      LoadObjectAsync(data);
    }
    #endregion

    #region Data Access Helpers
    /// <summary>
    /// Copies the three DTO fields straight into the registered properties, using LoadProperty so
    /// no rule or authorization check runs.
    /// </summary>
    private void LoadObjectAsync(DeclarationTypeDTO data)
    {
      LoadProperty(_declarationTypeIdProperty, data.DeclarationTypeId);
      LoadProperty(_declarationTypeCodeProperty, data.DeclarationTypeCode);
      LoadProperty(_declarationTypeNameProperty, data.DeclarationTypeName);
    }


    #endregion

  }
}
