/*
 * A named list of [column,row] card cells forming one winning line.
 */
using System;

[Serializable]
public class LineData
{
	public string Name;
	public UnityEngine.Vector2[] line;
	public LineData() {}
}
