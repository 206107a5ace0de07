using UnityEngine;

public class OnTextLayer : MonoBehaviour
{
    public int Order;
    // Start is called before the first frame update
    void Start()
    {
        // Zero counts as unset and becomes 600, so an explicit order of 0 cannot be kept.
        if (Order == 0) { Order = 600;}
        GetComponent<MeshRenderer>().sortingOrder = Order;
    }
}
