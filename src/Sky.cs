/*
 * Scatters nbStar star instances under this object at start, then, while the game runs, fades the
 * sky between night and day colours and raises and lowers the sun on one shared 100-second
 * ping-pong.
 */
using UnityEngine;

public class Sky : MonoBehaviour
{
    public Color upNight;
    public Color downNight;
    public Color upDay;
    public Color downDay;

    public GameObject starPrefab;
    public int nbStar;
    public GameObject[] stars;
    public GameObject sun;

    private float sunXInit;
    private Game g;

    // Start is called before the first frame update
    void Start()
    {
        stars = new GameObject[nbStar];
        for (int i = 0; i < nbStar; i++)
        {
            // Stars land within ±200 of this object on x, 0 to 200 above it on y, at fixed world z
            // 160.
            stars[i] = Instantiate(starPrefab, new Vector3(transform.position.x + Random.Range(-200f, 200f), transform.position.y + Random.Range(0f, 200f), 160), Quaternion.identity);
            stars[i].transform.SetParent(gameObject.transform);
        }
        sunXInit = sun.transform.localPosition.x;
        g = GameObject.Find("Game").GetComponent<Game>();
    }

    // Update is called once per frame
    void Update()
    {
        if (g.run)
        {
            GetComponent<Camera>().backgroundColor = Color.Lerp(upNight, upDay, Mathf.PingPong(Time.time / 50, 1));
            GetComponentInChildren<MeshRenderer>().material.SetColor("_TintColor", Color.Lerp(downNight, downDay, Mathf.PingPong(Time.time / 50, 1)));
            // At 25 s the factor is 0.5, so the sun sits at local y 0; it spans -100 to 100.
            sun.transform.localPosition = Mathf.PingPong(Time.time / 50, 1) * Vector3.up * 200 + new Vector3(0, -100, 500);
        }
    }
}
