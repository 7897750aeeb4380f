/*
 * Contract pairing initialisation by language id with mapping a field, within a generation
 * context, to a type name.
 */
using CalneDor.Core.CodeGen;

using System.Threading.Tasks;

namespace CalneDor.Core.Converters
{
  public interface IDataTypeConverter
  {
    Task InitialiseAsync(int languageId);
    string GetTypeName(GenerationContext context, CalneDor.Core.CodeGen.Field field);
  }
}
