// Stand-in for Unity IAP (UnityEngine.Purchasing.Extension): what a store module is.
namespace UnityEngine.Purchasing.Extension
{
    public interface IPurchasingModule
    {
    }
}
