using UnityEngine;
using UnityEngine.UI;

public class CartController : MonoBehaviour
{
    public static CartController cartcontroller;

    // The labels that show the player's coins.
    public Text[] coinNumbers;

    void Awake()
    {
        cartcontroller = this;
    }
}
