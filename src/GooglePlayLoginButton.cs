/*
 * On tap, starts player authentication through GameServices, but only while the device reports a
 * network. The check repeats every ten seconds, and the button is hidden while offline.
 */
using System.Collections;
using UnityEngine;

public class GooglePlayLoginButton : AbstractButton
{
	private bool networkReachable;

	void Awake()
	{
        // The coroutine runs on GameDataHolder's object; its loop ends once this button is
        // destroyed, because this then compares equal to null.
        GameDataHolder.instance.StartCoroutine(CheckNetwork());
	}

	public override void OnClick()
	{
        if (networkReachable)
        {
            GameServices.AuthenticatePlayer();
        }
	}

    IEnumerator CheckNetwork()
    {
        while (this != null)
        {
            Debug.Log("net: " + Application.internetReachability);

            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                renderer.enabled = false;
                networkReachable = false;
            }
            else
            {
                renderer.enabled = true;
                networkReachable = true;
            }

            yield return new WaitForSeconds(10);
        }
    }
}
