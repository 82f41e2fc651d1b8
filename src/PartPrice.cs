using UnityEngine;

/// <summary>
/// The price of a bus or a part in the garage.
/// </summary>
public class PartPrice : MonoBehaviour
{
	public int price;
}
