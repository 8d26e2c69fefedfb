/*
 * An empty sealed class: no fields, methods or behaviour.
 */
namespace pelvaVia
{
    internal sealed class ResourceIdentifier
    {
    }
}
