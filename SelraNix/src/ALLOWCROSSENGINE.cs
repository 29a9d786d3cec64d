/*
 * Defines a two-valued flag whose false and true members are 0 and 1.
 */
namespace SelraNix
{
    public enum ALLOWCROSSENGINE { ALLOW_CROSS_FALSE = 0, ALLOW_CROSS_TRUE = 1 }
}
