/*
 * Unity component that forwards a received token, or a disconnect as false and null, to
 * SNSHelper.GetGoogleIdTokenNative.
 */
using UnityEngine;

public class GoogleLoginHandler : MonoBehaviour {
    public void event_TokenRecevied(string arg_Token)
    {
        SNSHelper.GetGoogleIdTokenNative(true, arg_Token);
    }

    public void event_Disconnected()
    {
        SNSHelper.GetGoogleIdTokenNative(false, null);
    }

}
