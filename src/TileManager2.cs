/*
 * Keeps an endless track of tiles spawned through TrashMan ahead of the object tagged Player, with
 * spawning and removal run as coroutines. Start lays down the beginner tile and the opening run.
 * After that, MoveTile checks once per frame whether the player has gone far enough and, if so,
 * starts one spawntile and one DeleteTile. spawntile walks the current scenery's tile array in
 * order, switches scenery through getRandomIndex when the array runs out, and gives each tile a
 * pack from randomObstacleSelection, which substitutes a bonus pack every few tiles. DeleteTile
 * takes the oldest tile off activeTile at once and dismantles it over several frames, while spanZ,
 * spawntileindex, currentEnviromentIndex and the bonus counters are shared across these
 * coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TileManager2 : MonoBehaviour
{
    public GameObject BegineerTile;
    public GameObject[] HousesTiles;
    public GameObject[] DesertTles;
    public GameObject[] JungleTles;


    private Transform PlayerTransform;
    public float tileLength = 96f;
    /// <summary>
    /// The z position for the next tile. It grows by tileLength with every tile placed.
    /// </summary>
    public float spanZ;
    public float safezone = 96f;
    public int amountOftilesOnScreen = 2;
    public int totalEnviromentsTypes;
    private int randomStart;
    public GameObject janGameObject;
    public GameObject AvniGameObject;
    private int lastPrefabindex;


    /// <summary>
    /// Tiles in spawn order. DeleteTile always takes index 0, the oldest.
    /// </summary>
    private List<GameObject> activeTile;

    /// <summary>
    /// Holds 1, 2 or 3 for the houses, desert or jungle tile arrays. spawntileindex is the position
    /// within that array.
    /// </summary>
    private int currentEnviromentIndex;
    private int spawntileindex;
    public GameObject StreetCoinsstart;
    public GameObject[] StreetCoins;
    public GameObject[] DesertCoins;
    public GameObject[] JungleCoins;

    public GameObject[] StreetBonusCoins;
    public GameObject[] DesertBonusCoins;
    public GameObject[] JungleBonusCoins;
    /// <summary>
    /// Supplies the PlayerPrefs key name read in Start.
    /// </summary>
    Strings prefstring;
    /// <summary>
    /// Random.Range with ints excludes its maximum, so 6 and 10 give a bonus pack after 6 to 9
    /// normal packs.
    /// </summary>
    public int bonusintantiateafter = 6;
    public int bonusintanitatebefore = 10;
    public int coinindex;
    public int randomindex;
    private int packsSinceBonus;

    private void Start()
    {
        prefstring = new Strings();

        // The first bonus spacing is drawn before any tile is spawned.
        coinindex = Random.Range(bonusintantiateafter, bonusintanitatebefore);


        activeTile = new List<GameObject>();
        if (PlayerPrefs.GetInt(prefstring.Playerselected,0) == 0)
        {
            PlayerTransform = janGameObject.transform;
        }

        if (PlayerPrefs.GetInt(prefstring.Playerselected,0) == 1)
        {
            PlayerTransform = AvniGameObject.transform;
        }

        // MoveTile reads the position of the object tagged Player found here, so one such object
        // must be active when Start runs.
        PlayerTransform = GameObject.FindGameObjectWithTag("Player").transform;

        // StartCoroutine runs each spawntile up to its first yield before returning. As a result,
        // the beginner tile is placed and spanZ has advanced before the second call starts.
        for (int i = 0; i < amountOftilesOnScreen; i++)
        {

            if (i < 1)
            {
                StartCoroutine(spawntile(0));
            }
            else
            {
                StartCoroutine(spawntile(-1));
            }

        }
        StartCoroutine(MoveTile());

    }

    /// <summary>
    /// Runs for the life of the component, one check per frame.
    /// </summary>
    private IEnumerator MoveTile()
    {
        while (true)

        {


            // With tileLength 96, two tiles, safezone 96 and spanZ starting at 0, Start leaves
            // spanZ at 192. The first trigger is therefore at z above 96, the next at 192, and so
            // on: one tile in and one out per 96 units travelled.
            if (PlayerTransform.position.z - safezone > (spanZ - amountOftilesOnScreen * tileLength))
            {

                StartCoroutine(spawntile(-1));
                StartCoroutine(DeleteTile());
            }
            // Resumes at the end of each frame, after that frame has been rendered.
            yield return new WaitForEndOfFrame();

        }


    }





    private void Update()
    {

    }

    /// <summary>
    /// Places one tile at spanZ, moves spanZ forward and attaches a pack. The beginner path sets
    /// spawned, so it skips the loop and finishes without yielding. Otherwise each loop pass yields
    /// a frame after it runs: a tile placed on the first pass appears immediately inside
    /// StartCoroutine, but a scenery switch delays placement to the next frame.
    /// </summary>
    private IEnumerator spawntile(int prefabIndex = -1)
    {
        GameObject go;
        bool spawned = false;
        bool changeEnviroment = false;
        GameObject coin_obstacle;

        if (prefabIndex == 0)
        {

            go = TrashMan.spawn(BegineerTile);
            go.transform.SetParent(transform);
            go.transform.position = Vector3.forward * spanZ;
            coin_obstacle = TrashMan.spawn(StreetCoinsstart);
            // All of resetposition's work comes before its only yield, so the child transforms are
            // already copied when StartCoroutine returns, before the pack is parented and moved.
            StartCoroutine( resetposition(coin_obstacle, StreetCoinsstart));
            coin_obstacle.transform.SetParent(go.transform);
            // x and y come from the first street pack prefab and z comes from the tile, so packs
            // line up along the track.
            coin_obstacle.transform.position = new Vector3(StreetCoins[0].transform.position.x, StreetCoins[0].transform.position.y, go.transform.position.z);
            coin_obstacle.transform.rotation = StreetCoins[0].transform.rotation;


            spanZ += tileLength;
            activeTile.Add(go);
            // Draws a scenery from 1 to totalEnviromentsTypes. Storing it in lastPrefabindex stops
            // the first change from repeating it.
            currentEnviromentIndex = Random.Range(1, totalEnviromentsTypes + 1);
            lastPrefabindex = currentEnviromentIndex;
            spawntileindex = 0;

            spawned = true;


        }


        // The loop ends only when a branch places a tile, so currentEnviromentIndex must stay
        // within 1 to 3 and some reachable scenery needs a non-empty array.
        while (!spawned)
        {
            if (currentEnviromentIndex == 1)
            {
                if (spawntileindex < HousesTiles.Length)
                {
                    go = TrashMan.spawn(HousesTiles[spawntileindex]);
                    spawntileindex++;



                    go.transform.SetParent(transform);
                    go.transform.position = Vector3.forward * spanZ;

                    spanZ += tileLength;

                    // Arguments 0, 1 and 2 choose the street, desert and jungle packs, which is
                    // one less than the scenery index.
                    GameObject RandomObstacle = randomObstacleSelection(0);

                    coin_obstacle = TrashMan.spawn(RandomObstacle);
                    StartCoroutine(resetposition(coin_obstacle, RandomObstacle));
                    coin_obstacle.transform.SetParent(go.transform);
                    coin_obstacle.transform.position = new Vector3(StreetCoins[0].transform.position.x, StreetCoins[0].transform.position.y, go.transform.position.z);
                    coin_obstacle.transform.rotation = StreetCoins[0].transform.rotation;



                    activeTile.Add(go);


                    spawned = true;
                   
                }
                else
                {
                    changeEnviroment = true;
                }


            }


            else if (currentEnviromentIndex == 2)
            {

                if (spawntileindex < DesertTles.Length)
                {
                    go = TrashMan.spawn(DesertTles[spawntileindex]);
                    spawntileindex++;

                    go.transform.SetParent(transform);
                    go.transform.position = Vector3.forward * spanZ;
                    spanZ += tileLength;



                    GameObject RandomObstacle = randomObstacleSelection(1);

                    coin_obstacle = TrashMan.spawn(RandomObstacle);
                     StartCoroutine(resetposition(coin_obstacle, RandomObstacle));
                    coin_obstacle.transform.SetParent(go.transform);
                    coin_obstacle.transform.position = new Vector3(DesertCoins[0].transform.position.x, DesertCoins[0].transform.position.y, go.transform.position.z);
                    coin_obstacle.transform.rotation = DesertCoins[0].transform.rotation;
                    activeTile.Add(go);

                    spawned = true;
                   

                }
                else
                {
                    changeEnviroment = true;
                }
            }

            else if (currentEnviromentIndex == 3)
            {
                if (spawntileindex < JungleTles.Length)
                {
                    go = TrashMan.spawn(JungleTles[spawntileindex]);
                    spawntileindex++;
                    go.transform.SetParent(transform);
                    go.transform.position = Vector3.forward * spanZ;
                    spanZ += tileLength;


                    GameObject RandomObstacle = randomObstacleSelection(2);

                    coin_obstacle = TrashMan.spawn(RandomObstacle);
                     StartCoroutine(resetposition(coin_obstacle, RandomObstacle));
                    coin_obstacle.transform.SetParent(go.transform);
                    coin_obstacle.transform.position = new Vector3(JungleCoins[0].transform.position.x, JungleCoins[0].transform.position.y, go.transform.position.z);
                    coin_obstacle.transform.rotation = JungleCoins[0].transform.rotation;
                    activeTile.Add(go);

                    spawned = true;
                 
                }
                else
                {
                    changeEnviroment = true;
                    spawntileindex = 0;
                }
            }
            // The new scenery starts from its first tile.
            if (changeEnviroment)
            {
                spawntileindex = 0;
                currentEnviromentIndex = getRandomIndex();
                changeEnviroment = false;
            }
            // Every pass waits a frame, including the pass that placed the tile, before the loop
            // ends.
            yield return null;     
        }
    


    
}



    /// <summary>
    /// Dismantles the oldest tile over several frames. For each child tagged obstaclepack, disabled
    /// children are re-enabled, soundplay is set to false on any RickshawMovement or TruckMovement
    /// found, and the pack is detached and handed back to TrashMan. A tile with n children waits n
    /// frames before the tile itself is handed back.
    /// </summary>
    private IEnumerator DeleteTile()
    {
        // The section leaves the list at once, so a DeleteTile started meanwhile takes the next one.
        GameObject tile = activeTile[0];
        activeTile.RemoveAt(0);
        foreach (Transform child in tile.transform)
        {

            if (child.CompareTag("obstaclepack"))
            {
                foreach (Transform grandchild in child.transform)
                {

                    if (!grandchild.gameObject.activeInHierarchy)
                    {
                        grandchild.gameObject.SetActive(true);
                    }
                    if (grandchild.gameObject.GetComponent<RickshawMovement>())
                    {
                        grandchild.gameObject.GetComponent<RickshawMovement>().soundplay = false;
                            }
                    if (grandchild.gameObject.GetComponent<TruckMovement>())
                    {
                        grandchild.gameObject.GetComponent<TruckMovement>().soundplay = false;
                    }


                }
                // Clearing the parent first sends the pack back separately from its tile.
                child.parent = null;
                TrashMan.despawn(child.gameObject);
            }
            // Handles one child per frame.
            yield return 0;
        }
        TrashMan.despawn(tile);
    }


    /// <summary>
    /// Returns a scenery index different from the last one. With one type or fewer, it returns 1
    /// immediately. With 3 types and a last value of 3, it redraws until it gets 1 or 2, then
    /// stores that value.
    /// </summary>
    private int getRandomIndex()
    {

        if (totalEnviromentsTypes <= 1) { return 1; }

        randomindex = lastPrefabindex;
        while (randomindex == lastPrefabindex)
        {
            randomindex = Random.Range(1, totalEnviromentsTypes + 1);
        }
        lastPrefabindex = randomindex;
        return randomindex;



    }

    /// <summary>
    /// Each call adds one to packsSinceBonus. When the count equals coinindex, the call returns a
    /// random bonus pack for scenery 0, 1 or 2, resets the count and draws a new coinindex. With
    /// coinindex 6, calls 1 to 5 give normal packs and call 6 gives a bonus. Any other argument
    /// gives null.
    /// </summary>
    private GameObject randomObstacleSelection(int index = 0)
    {
        packsSinceBonus++;

        if (packsSinceBonus == coinindex)
        {
            GameObject coin = null;

            if (index == 0)
            {


                var randomobstacleindex = Random.Range(0, StreetBonusCoins.Length);
                coinindex = Random.Range(bonusintantiateafter, bonusintanitatebefore);
                coin = StreetBonusCoins[randomobstacleindex];

            }
            else if (index == 1)
            {
                var randomobstacleindex = Random.Range(0, DesertBonusCoins.Length);
                coinindex = Random.Range(bonusintantiateafter, bonusintanitatebefore);
                coin = DesertBonusCoins[randomobstacleindex];

            }
            else if (index == 2)
            {
                var randomobstacleindex = Random.Range(0, JungleBonusCoins.Length);
                coinindex = Random.Range(bonusintantiateafter, bonusintanitatebefore);
                coin = JungleBonusCoins[randomobstacleindex];


            }
            else
            {

                coin = null;


            }

            packsSinceBonus = 0;
            return coin;
        }

        if (index == 0)
        {
            var randomobstacleindex = Random.Range(0, StreetCoins.Length);
            return StreetCoins[randomobstacleindex];
        }
        else if (index == 1)
        {
            var randomobstacleindex = Random.Range(0, DesertCoins.Length);
            return DesertCoins[randomobstacleindex];
        }
        else if (index == 2)
        {
            var randomobstacleindex = Random.Range(0, JungleCoins.Length);
            return JungleCoins[randomobstacleindex];
        }
        else
        {

            return null;
        }

    }

    /// <summary>
    /// Copies local position and rotation from prefab children onto copy children, paired by order.
    /// A pair is copied when the copy child is tagged coin or the prefab child is tagged coin2 or
    /// obstacle. Every child advances i, tagged or not, so the pairing stays aligned, and the copy
    /// must have no more children than the prefab.
    /// </summary>
    public IEnumerator resetposition(GameObject copy, GameObject prefab)
    {
        List<Transform> prefabChildren = new List<Transform>();
        foreach (Transform child in prefab.transform)
        {
            prefabChildren.Add(child);

        }
        int i = 0;
        foreach (Transform child in copy.transform)
        {
            if (child.tag == "coin" || prefabChildren[i].tag == "coin2" || prefabChildren[i].tag == "obstacle")
            {
                child.localPosition = prefabChildren[i].localPosition;
                child.localRotation = prefabChildren[i].localRotation;




            }
            i++;
        }
        // The single yield comes after all the copying, so the coroutine's effect is complete
        // inside the caller's StartCoroutine.
        yield return null;
    }
}
