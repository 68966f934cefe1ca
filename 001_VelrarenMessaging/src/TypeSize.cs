/*
 * Holds byte sizes of types; a GUID takes 16 bytes.
 */
namespace Velraren.Messaging
{
  public static class TypeSize
  {
    public const int
      GUID       = 16;
  }
}
