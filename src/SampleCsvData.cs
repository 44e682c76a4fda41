/*
 * One row of the sample CSV: a name, a level and a float value.
 */
using UnityEngine;

public class SampleCsvData
{
	public string name;
	public int level;
	public float fast;
}
