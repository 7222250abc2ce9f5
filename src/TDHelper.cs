/*
 * On start, forces Android_Unity_Ads.reload to false and logs the result.
 */
using UnityEngine;

public class TDHelper : MonoBehaviour
{
	private void Start()
	{
		// Both cases give false: a false value stays false, and a true value becomes !true.
		Android_Unity_Ads.reload = ((!Android_Unity_Ads.reload) ? Android_Unity_Ads.reload : (!Android_Unity_Ads.reload));
		Debug.Log("-------------------------------------------------------------------------------------------------------" + Android_Unity_Ads.reload);
	}

	private void Update()
	{
	}
}
