// Stand-in for the Skidmarks plug-in script (a skid-mark mesh renderer): keeps the marks a renderer would draw.
using UnityEngine;

public class Skidmarks : MonoBehaviour
{
	public int maxMarks = 1024;
	/// <summary>How many marks are kept now.</summary>
	public int markCount;

	struct Mark
	{
		public Vector3 pos, normal;
		public float intensity, width;
		public int lastIndex;
	}

	Mark[] marks;
	int next;

	/// <summary>Adds a mark joined to lastIndex (-1 starts a new strip) in a ring buffer and returns its index.</summary>
	public int AddSkidMark (Vector3 pos, Vector3 normal, float intensity, float width, int lastIndex)
	{
		if (marks == null) marks = new Mark[maxMarks];
		int index = next;
		marks[index] = new Mark { pos = pos, normal = normal, intensity = Mathf.Clamp01(intensity), width = width, lastIndex = lastIndex };
		next = (next + 1) % maxMarks;
		if (markCount < maxMarks) markCount++;
		return index;
	}
}
