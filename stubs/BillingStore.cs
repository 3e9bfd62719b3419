// Stand-in for the app store's billing service, which is not here: every purchase answers
// unpaid. Only a test's own call may set answerPaid; nothing in the program sets it.
using UnityEngine;

public static class BillingStore
{
    public static bool answerPaid;

    public static bool Purchase(string productId)
    {
        Debug.Log("BillingStore: " + productId + (answerPaid ? " paid" : " not paid"));
        return answerPaid;
    }
}
