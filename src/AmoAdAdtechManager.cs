/*
 * Sets up the Adtech Studio plugin. It initializes the plugin, passes the inspector-set dmid and
 * cid along with fixed parameters, and then launches it if the plugin finds that necessary.
 */
using UnityEngine;

public class AmoAdAdtechManager : SingletonBehaviour<AmoAdAdtechManager>
{
	public string dmid;
	public string cid;

	public void Init()
	{
		AdtechStudioPlugin.initialize ();
		AdtechStudioPlugin.setObject ("dmid", dmid);
		AdtechStudioPlugin.setObject ("cid", cid);
		AdtechStudioPlugin.setObject ("pid", "1");
		AdtechStudioPlugin.setObject ("cpi", "1");
		AdtechStudioPlugin.setObject ("hash", "#dmid+uuid+iu+jb");
		AdtechStudioPlugin.launchIfNeeded ();
		Debug.Log ("AmoAdAdtechManager:Init()");
	}
}
