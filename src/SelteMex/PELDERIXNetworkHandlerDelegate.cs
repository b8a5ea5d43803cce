/*
 * Subclasses receive a network call's outcome: an error message on failure, or the response data
 * on success.
 */
using UnityEngine;

namespace SelteMex
{
    public abstract class PELDERIXNetworkHandlerDelegate : MonoBehaviour
    {
        public abstract void NetworkCallFailure(string errorMsg);
        public abstract void NetworkCallSuccess(string data);
    }
}
