/*
 * Chooses between lower and upper camel case naming, numbered from 1.
 */
namespace CalneDor.Core
{
  public enum NamingConvention
  {
    LowerCamelCase = 1,
    UpperCamelCase = 2
  }
}
