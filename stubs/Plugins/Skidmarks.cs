// Stand-in for the Skidmarks plug-in script (a skid-mark mesh renderer): counts the marks a renderer would draw.
using UnityEngine;

public class Skidmarks : MonoBehaviour
{
	public int maxMarks = 1024;
	/// <summary>How many marks are kept now.</summary>
	public int markCount;

	int next;

	/// <summary>Takes the next slot of a ring of maxMarks and returns it; a renderer would join the mark to lastIndex (-1 starts a strip).</summary>
	public int AddSkidMark (Vector3 pos, Vector3 normal, float intensity, float width, int lastIndex)
	{
		int index = next;
		next = (next + 1) % maxMarks;
		if (markCount < maxMarks) markCount++;
		return index;
	}
}
