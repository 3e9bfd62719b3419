/*
 * Opens a mailing-list subscription page in the device browser, with a platform query parameter
 * set to Android added to the address.
 */
using UnityEngine;

public class ComingSoon : MonoBehaviour
{
	public virtual void comingSoonButton()
	{
		string url = "http://dormeza.us9.list-manage1.com/subscribe?u=YOUR_MAILCHIMP_USER_ID&id=YOUR_MAILCHIMP_LIST_ID";
		url = url + "&PLATFORM=Android";
		Application.OpenURL(url);
	}
}
