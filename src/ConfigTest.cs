using UnityEngine;

public class ConfigTest : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        
    }
    
    // Update is called once per frame
    void Update()
    {
        // Refreshed every frame, so the label tracks the current Android store.
        GetComponent<TextMesh>().text = Sparrow.GetInstance().androidStore.ToString();
    }
}
