/*
 * An empty sealed internal class that declares no members or behaviour.
 */
namespace pelvaVia
{
    internal sealed class ApiResponseData
    {
    }
}
