/*
 * Declares a compression level enumeration whose only member, NONE, is zero.
 */
namespace BIUCore.Extension
{
    public enum CompressLevel
    {
        NONE = 0
    }
}
