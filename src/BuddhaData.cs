/*
 * Plain record of an id, image name and four text fields.
 */
using UnityEngine;
using System.Xml.Serialization;

public class BuddhaData {
    public const int BUDDHA_ID_MAX = 20;

	public int id;
	public string imageName;
	public string name;
	public string spelling;
	public string benefit;
	public string explain;
}
