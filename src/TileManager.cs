/*
 * Builds an endless track along the z axis from tiles spawned through TrashMan, keeping
 * amountOftilesOnScreen tiles around the object tagged Player. Start lays down the beginner tile
 * and the rest of the opening run, and then the MoveTile coroutine adds one tile at spanZ and
 * removes the oldest each time the player has moved far enough. spawntile walks the current
 * scenery's tile array in order and switches to a different scenery from getRandomIndex when that
 * array runs out. Each tile gets one pack from randomObstacleSelection, which swaps in a bonus
 * pack every few tiles. spanZ, spawntileindex, currentEnviromentIndex and the bonus counters are
 * shared state, so tiles must be spawned one at a time in track order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TileManager : MonoBehaviour
{
    public GameObject BegineerTile;
    /// <summary>
    /// HousesTiles, DesertTles and JungleTles hold the tile sequences for scenery 1, 2 and 3, and
    /// spawntile places each array's entries in order, one per call.
    /// </summary>
    public GameObject[] HousesTiles;
    public GameObject[] DesertTles;
    public GameObject[] JungleTles;


    private Transform PlayerTransform;
    /// <summary>
    /// spanZ moves forward by this much for every tile, so tiles are laid end to end at this
    /// spacing.
    /// </summary>
    public float tileLength = 96f;
    /// <summary>
    /// The z position where the next tile goes. It starts at the Inspector value and only grows.
    /// </summary>
    public float spanZ;
    public float safezone = 96f;
    public int amountOftilesOnScreen = 2;
    public int totalEnviromentsTypes;
    private int randomStart;
    private int lastPrefabindex;
   

    /// <summary>
    /// Tiles in the order they were spawned. Index 0 is the furthest behind and is the one
    /// DeleteTile removes.
    /// </summary>
    private List<GameObject> activeTile;

    /// <summary>
    /// Holds 1, 2 or 3 to choose houses, desert or jungle tiles. It is chosen after the beginner
    /// tile and again whenever the current array runs out.
    /// </summary>
    private int currentEnviromentIndex;
    /// <summary>
    /// Position in the current scenery's tile array. It goes back to 0 on every scenery change.
    /// </summary>
    private int spawntileindex;
    /// <summary>
    /// Element 0 of each coin array also supplies the x, y and rotation used to place every pack in
    /// that scenery, including the beginner tile's pack.
    /// </summary>
    public GameObject StreetCoinsstart;
    public GameObject[] StreetCoins;
    public GameObject[] DesertCoins;
    public GameObject[] JungleCoins;

    public GameObject[] StreetBonusCoins;
    public GameObject[] DesertBonusCoins;
    public GameObject[] JungleBonusCoins;
    /// <summary>
    /// Sets the range for coinindex. Random.Range with ints excludes the upper bound, so 6 and 10
    /// give a bonus after 6 to 9 packs.
    /// </summary>
    public int bonusintantiateafter = 6;
    public int bonusintanitatebefore = 10;
    public int coinindex;
    public int randomindex;
    /// <summary>
    /// Only randomObstacleSelection advances this counter, so the beginner tile's pack does not
    /// count toward a bonus.
    /// </summary>
    private int packsSinceBonus;
   

    private void Start()
    {
       

        coinindex = Random.Range(bonusintantiateafter, bonusintanitatebefore);
       
       
        activeTile = new List<GameObject>();
        // One active object tagged Player must exist when Start runs, because MoveTile reads its
        // position every frame.
        PlayerTransform = GameObject.FindGameObjectWithTag("Player").transform;

        // With the default of 2, pass 0 places the beginner tile at spanZ and pass 1 places the
        // first scenery tile right after it.
        for (int i = 0; i < amountOftilesOnScreen; i++)
        {

            if (i < 1)
            {
                spawntile(0);
            }
            else
            {
                spawntile(-1);
            }

        }
        // MoveTile compares the player against spanZ, so it starts only after the opening tiles
        // have moved spanZ forward.
        StartCoroutine(MoveTile());

    }

    /// <summary>
    /// Runs for the life of the component. Yielding 0 resumes it on the next frame, so the player
    /// is checked once per frame.
    /// </summary>
    private IEnumerator MoveTile()
    {
        while (true)

        {
           

            // Trace with tileLength 96, two tiles, safezone 96 and spanZ starting at 0. Start
            // leaves spanZ at 192, so the test becomes z - 96 > 0 and is true once the player
            // passes z 96. A tile then goes to 192, the tile at 0 is removed, spanZ becomes 288,
            // and the next trigger is at z 192.
            if (PlayerTransform.position.z - safezone > (spanZ - amountOftilesOnScreen * tileLength))
            {
                
                spawntile(-1);
                DeleteTile();
            }
            yield return 0;
          
        }

      
    }





    private void Update()
    {
       
    }

    /// <summary>
    /// Places one tile at spanZ, moves spanZ forward by tileLength, appends the tile to activeTile
    /// and attaches one pack as its child. prefabIndex 0 means the beginner tile; any other value
    /// takes the next tile of the current scenery.
    /// </summary>
    private void spawntile(int prefabIndex = -1)
    {
        GameObject go;
        bool spawned = false;
        bool changeEnviroment = false;
        GameObject coin_obstacle;

        if (prefabIndex == 0)
        {

            go = TrashMan.spawn( BegineerTile);
            go.transform.SetParent(transform);
            // Vector3.forward * spanZ puts the tile at x 0, y 0, z spanZ.
            go.transform.position = Vector3.forward * spanZ;
            coin_obstacle = TrashMan.spawn(StreetCoinsstart);
            // resetposition only changes the children's local transforms, so parenting and moving
            // the pack afterwards keeps its layout.
            resetposition(coin_obstacle, StreetCoinsstart);
            coin_obstacle.transform.SetParent(go.transform);
            // x and y come from the first street pack prefab and z comes from the tile, so every
            // pack sits on the same line at its own tile's z.
            coin_obstacle.transform.position = new Vector3(StreetCoins[0].transform.position.x, StreetCoins[0].transform.position.y, go.transform.position.z);
            coin_obstacle.transform.rotation = StreetCoins[0].transform.rotation;
            

            spanZ += tileLength;
            activeTile.Add(go);
            // The upper bound is exclusive, so the + 1 lets scenery indices run from 1 to
            // totalEnviromentsTypes, the number of scenery types.
            currentEnviromentIndex = Random.Range(1, totalEnviromentsTypes + 1);
            // Seeding lastPrefabindex makes the first scenery change pick a scenery other than
            // this one.
            lastPrefabindex = currentEnviromentIndex;
            spawntileindex = 0;




            // The beginner tile skips randomObstacleSelection, so the bonus counter stays where it
            // was.
            return;
        }


        // The loop ends only when a branch places a tile, so it needs currentEnviromentIndex in 1
        // to 3 and a non-empty tile array for some scenery that getRandomIndex can reach.
        while (!spawned)
        {
            if (currentEnviromentIndex == 1)
            {
                // Example with three houses tiles: calls place entries 0, 1 and 2. The fourth call
                // finds spawntileindex at 3, switches scenery and places that scenery's entry 0.
                if (spawntileindex < HousesTiles.Length)
                {
                    go = TrashMan.spawn(HousesTiles[spawntileindex]);
                    spawntileindex++;



                    go.transform.SetParent(transform);
                    go.transform.position = Vector3.forward * spanZ;

                    spanZ += tileLength;

                    // Arguments 0, 1 and 2 choose the street, desert and jungle packs, which is
                    // always one less than the scenery index.
                    GameObject RandomObstacle = randomObstacleSelection(0);
                    
                    coin_obstacle = TrashMan.spawn(RandomObstacle);
                    resetposition(coin_obstacle, RandomObstacle);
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
                    resetposition(coin_obstacle, RandomObstacle);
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
                    resetposition(coin_obstacle, RandomObstacle);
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
            // Restarting at 0 makes the new scenery begin from its first tile.
            if (changeEnviroment)
            {
                spawntileindex = 0;
                currentEnviromentIndex = getRandomIndex();
                changeEnviroment = false;
            }
        }
    }



    /// <summary>
    /// Removes the oldest tile. Before each child tagged obstaclepack goes back to TrashMan on its
    /// own, any of its switched-off children are re-enabled. The tile itself goes back last and
    /// leaves the front of activeTile.
    /// </summary>
    private void DeleteTile()
    {

        foreach (Transform child in activeTile[0].transform)
        {
            if (child.CompareTag("obstaclepack"))
            {
                foreach (Transform grandchild in child.transform)
                {

                    if (!grandchild.gameObject.activeInHierarchy)
                    {
                        grandchild.gameObject.SetActive(true);
                    }
                   

                }
                // Clearing the parent before despawning separates the pack from the tile.
                child.parent = null;
                TrashMan.despawn(child.gameObject);
            }

        }


       
        TrashMan.despawn(activeTile[0]);
        activeTile.RemoveAt(0);
    }


    /// <summary>
    /// Picks the scenery that follows the one that just ran out. With one type or fewer, 1 is
    /// returned and lastPrefabindex is left alone. With 3 types and a last value of 2, it draws
    /// from 1 to 3 until it gets a 1 or 3, then stores and returns that value.
    /// </summary>
    private int getRandomIndex()
    {

        if (totalEnviromentsTypes <= 1) { return 1; }

        randomindex = lastPrefabindex;
        // Redraws until the result differs from the previous type.
        while (randomindex == lastPrefabindex)
        {
            randomindex = Random.Range(1, totalEnviromentsTypes + 1);
        }
        lastPrefabindex = randomindex;
        return randomindex;



    }

    /// <summary>
    /// Returns a pack prefab. Argument 0, 1 or 2 selects the street, desert or jungle arrays, and
    /// any other value gives null. Each call adds one to packsSinceBonus; on the call where it
    /// equals coinindex, a random bonus pack comes back instead, the counter resets to 0, and a new
    /// coinindex is drawn. With coinindex 7, calls 1 to 6 give normal packs and call 7 gives a
    /// bonus.
    /// </summary>
    private  GameObject  randomObstacleSelection(int index = 0)
    {
        packsSinceBonus++;

        if (packsSinceBonus == coinindex) {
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
        else {

            return null;
         }

    }

    /// <summary>
    /// Copies local position and rotation from the prefab's children onto the copy's children,
    /// paired by child order, for copy children tagged coin, coin2 or Rikshaw. Untagged children
    /// still advance i, which keeps the pairing aligned. The copy must follow the prefab's child
    /// order and must have no more children than the prefab.
    /// </summary>
    public void resetposition(GameObject copy, GameObject prefab)
    {
        List<Transform> prefabChildren = new List<Transform>();
        foreach (Transform child in prefab.transform)
        {
            prefabChildren.Add(child);

        }
        int i = 0;
        foreach (Transform child in copy.transform)
        {
            if (child.tag == "coin" || child.tag == "coin2" || child.tag == "Rikshaw")
            {
                child.localPosition = prefabChildren[i].localPosition;
                child.localRotation = prefabChildren[i].localRotation;




            }
            i++;
        }
    }
}
