/*
 * Scene singleton holding a version string and the isBgmMute and isSeMute flags.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;

public class CommonDataStorage : SingletonBehaviour<CommonDataStorage>
{
	public string verNo;
	public Boolean isBgmMute;
	public Boolean isSeMute;

}
