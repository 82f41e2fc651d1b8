using UnityEngine;

/// <summary>
/// This unit is a rebuilded full featured custom button that can be used instead of UIButtoms
/// </summary>
public abstract class MenuButton : Touchable
{
	/// <summary>
	/// Does this button remain Marked on any OnTouch (spacial feature for 2 state buttons/toggles)
	/// </summary>
	public bool remainMarked = false;
	
	//additional graphic - mark state
	public Material activeMaterial; // can be null if no mark is needed
	/// <summary>
	/// Its renderer is shown while the button is marked; it can be null.
	/// </summary>
	public MeshRenderer activeMesh; // object that will be enabled on mark
	
	
	public Material normalMaterial;
	
	
	/// <summary>
	/// When false, Mark() does nothing, but Unmark() still works.
	/// </summary>
	public bool mark = true;
	
	
	/// <summary>
	/// Is this button is currently Marked / auto setted with Mark/Unmark functions
	/// </summary>
	[HideInInspector]
	public bool Marked { get; set; }
	
	/// <summary>
	/// Subclasses that declare their own Start call this one first.
	/// </summary>
	protected void Start()
	{
		//hide mark material
		if(activeMesh != null)
		{
			activeMesh.renderer.enabled = false;
		}		
		
		//call another components init
		Init();
	}
	
	
	/// <summary>
	/// Inits this instance.
	/// </summary>
	protected virtual void Init()
	{
		
	}
	
	
	/// <summary>
	/// Mark button functions from script
	/// </summary>
	public void Mark()
	{
		if(mark == false)
			return;
		
		//enable active material
		if(activeMesh != null)
		{
			activeMesh.renderer.enabled = true;
		}
		
		//toogle is marked
		Marked = true;
	}
	
	/// <summary>
	/// UnMark button functions from script
	/// </summary>
	public void Unmark()
	{
		//disable active material
		if(activeMesh != null)
		{
			activeMesh.renderer.enabled = false;
		}

		//toogle is marked
		Marked = false;
	}
	
}
