using SparrowWP8MessageBox;
using UnityEngine;

public class MessageBoxTest : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Shows a test message box once, when the component starts.
        BelvinixMessageBox.ShowMessage("Bla", "Bloe", "no", "yes");
    }
    
    // Update is called once per frame
    void Update()
    {
        
    }
}
