// Stand-in for Unity IAP's UnityEngine.Purchasing.Security namespace (no receipt validation here): IAPurchaser only
// imports it; its validation code is behind platform symbols this build never defines, so no validator or keys exist.
using System;

namespace UnityEngine.Purchasing.Security
{
    public class IAPSecurityException : Exception
    {
    }
}
