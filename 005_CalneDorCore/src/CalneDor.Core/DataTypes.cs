/*
 * Numbers data types in spaced groups by kind, such as integers 1–5, dates 50–63 and strings
 * 100–111.
 */
namespace CalneDor.Core
{
  public enum DataTypes : short
  {
    Bool = 1,
    Byte = 2,
    Short = 3,
    Int = 4,
    Long = 5,

    Decimal = 10,
    Single = 11,
    Double = 12,

    Money = 20,
    SmallMoney = 21,

    DateTimeLegacy = 50,
    DateTimeSmall = 60,
    DateTime = 61,
    Date = 62,
    Time = 63,
    
    String = 100,
    FixedLengthString = 101,
    UnicodeString = 110,
    /// <summary>
    /// Fixed length adds 1 and Unicode adds 10. String 100 becomes UnicodeString 110, and
    /// fixed-length Unicode becomes 111.
    /// </summary>
    FixedLengthUnicodeString = 111,

    Binary = 200,
    FixedLengthBinary = 201,

    Guid = 501,

    Timestamp = 601,
    RowVersion = 701,

    Xml = 10001,
    Json = 10002
  }
}
