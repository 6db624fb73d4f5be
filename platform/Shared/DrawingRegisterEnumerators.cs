/*
 * Declares DrawingRegisterEnumerators, an enum with no members, so any value of it can come only
 * from a cast.
 */
namespace Shared
{
    public enum DrawingRegisterEnumerators {  }
}
