using UnityEngine;

/// <summary>
/// The endless straight road: four lanes, and road pieces that are moved from behind the bus to the
/// front as it drives.
/// </summary>
public class StraightEndlessGenerator : MonoBehaviour
{
	public static int numberOfTracks = 4;
	public static float trackWidth = 1f;
	/// <summary>The middle of the rearmost piece; 0 when a race starts.</summary>
	public static float currentNodePosition;
	/// <summary>Raised each time the generator has passed through its whole list of pieces.</summary>
	public static event System.Action OnGenerationListEOL;

	/// <summary>The road pieces, rearmost first, each segmentLength long and centred on its position.</summary>
	public Transform[] segments;
	public float segmentLength = 20f;

	int rearmost;

	/// <summary>Lane 0 is at -1.5 and lane 3 at 1.5 track widths.</summary>
	public static float TrackX (int track)
	{
		return (track - 1.5f) * trackWidth;
	}

	public static StraightEndlessGenerator GetFirstGenerator ()
	{
		return FindObjectOfType(typeof(StraightEndlessGenerator)) as StraightEndlessGenerator;
	}

	void Awake ()
	{
		currentNodePosition = 0f;
	}

	public void MoveToNextSegment ()
	{
		Transform piece = segments[rearmost];
		piece.position = piece.position + Vector3.forward * (segmentLength * segments.Length);
		currentNodePosition += segmentLength;

		rearmost = (rearmost + 1) % segments.Length;
		if (rearmost == 0 && OnGenerationListEOL != null)
		{
			OnGenerationListEOL();
		}
	}
}
