// Stand-in for the platform's in-app purchase service. No store is reached and no payment is
// taken: a second after a purchase starts, the store answers the listener with FailedIAP. Only a
// test's own call may set answerPaid, which makes it answer ValidateIAP(true) instead.
using System.Collections;
using UnityEngine;

public static class AppStore
{
    public static bool answerPaid;

    public static void purchaseProduct(string productId, MonoBehaviour listener)
    {
        Debug.Log("AppStore: purchase of " + productId + " started");
        listener.StartCoroutine(Answer(productId, listener));
    }

    static IEnumerator Answer(string productId, MonoBehaviour listener)
    {
        yield return new WaitForSeconds(1f);
        if (answerPaid) listener.SendMessage("ValidateIAP", true);
        else listener.SendMessage("FailedIAP", "No payment was made for " + productId + ".");
    }
}
