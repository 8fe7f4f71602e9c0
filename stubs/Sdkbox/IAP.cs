// Stand-in for the Sdkbox IAP billing plug-in (Sdkbox.IAP): there is no store here. Every purchase
// fails as unpaid and a restore finds nothing. The callbacks are the plug-in's answers.
using System;
using UnityEngine;

namespace Sdkbox
{
    public class IAP : MonoBehaviour
    {
        public Action<ProductDescription> onSuccess;
        public Action<ProductDescription, string> onFailure;
        public Action<ProductDescription> onRestored;
        public Action<bool, string> onRestoreComplete;

        public void purchase(string name) => onFailure?.Invoke(new ProductDescription { name = name }, "unpaid");

        public void restore() => onRestoreComplete?.Invoke(false, "nothing to restore");
    }
}
