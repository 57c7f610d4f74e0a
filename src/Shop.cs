using UnityEngine;
using UnityEngine.EventSystems;

public class Shop : MonoBehaviour , IPointerClickHandler
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Requires an active object named "Game" carrying a Game component; Find returns null
        // otherwise and the call throws.
        GameObject.Find("Game").GetComponent<Game>().OpenShop();
        Debug.Log(PlayerPrefs.GetString("Trail"));
    }
}
