using UnityEngine;

/// <summary>
/// Places trees, rocks and palms on random generate points, one object per point at most, in one of
/// three orders per round.
/// </summary>
public class TerrainGenerate : MonoBehaviour
{
    //No to be generated
    public int noOfTrees;
    public int noOfPalm;
    public int noOfRocks;

    //What should be generated
    public GameObject Tree;
    public GameObject Palm;
    public GameObject Rocks;

    //Where it should be generated
    public Transform[] generatePoints;

    //To keep track if a generate points is being currently occupied by something so another does not spawn on top of it
    private int[] checkIfOcuupied = new int[35];
    private int cNum;
    private bool noGenerate; //when true no generation of the prefab should not take place

    // Start is called before the first frame update
    void Start()
    {

        //filling up all of checkIfOcuupied with a default value outside 0-34(no of genaretion points-1)
        for (int k = 0; k < checkIfOcuupied.Length; k++)
        {
            // -1 marks an empty slot, since no point index can equal it.
            checkIfOcuupied[k] = -1;
        }

        //The main thing that determines which patter of generation for each map is going to take place
        int pattern = UnityEngine.Random.Range(0, 3);

        //Three Different Pattern Of Spawning
        if (pattern == 0)
        {
            //First part of map contains trees
            for (int i = 0; i < noOfTrees; i++)
            {
                // The upper bound is exclusive, so this picks points 0 to 33.
                int whichPoint = UnityEngine.Random.Range(0, 34);

                //Checking if the generation point is already occupied or not
                for (int k = 0; k < checkIfOcuupied.Length; k++)
                {
                    if(whichPoint == checkIfOcuupied[k])
                    {
                        noGenerate = true;
                        break;

                    }else{
                        // Resetting to false on a miss clears the previous verdict.
                        noGenerate = false;
                    }
                }

                //If the index we have got by whichPoint is not occupied already then allow generation
                if(!noGenerate){
                    checkIfOcuupied[cNum] = whichPoint;
                    cNum++;
                    Instantiate(Tree, generatePoints[whichPoint].position, Quaternion.identity);
                }

            }

            //Next part of map contains rocks
            for (int i = 0; i < noOfRocks; i++)
            {
                int whichPoint = UnityEngine.Random.Range(0, 34);

                //Checking if the generation point is already occupied or not
                noGenerate = false;
                for (int k = 0; k < checkIfOcuupied.Length; k++)
                {
                    if(whichPoint == checkIfOcuupied[k])
                    {
                        noGenerate = true;
                        break;

                    }
                }

                //If the index we have got by whichPoint is not occupied already then allow generation
                if(!noGenerate){
                    checkIfOcuupied[cNum] = whichPoint;
                    cNum++;
                    Instantiate(Rocks, generatePoints[whichPoint].position, Quaternion.identity);
                }
            }

            //Next part of map contains palm trees
            for (int i = 0; i < noOfPalm; i++)
            {
                int whichPoint = UnityEngine.Random.Range(0, 34);

                //Checking if the generation point is already occupied or not
                noGenerate = false;
                for (int k = 0; k < checkIfOcuupied.Length; k++)
                {
                    if(whichPoint == checkIfOcuupied[k])
                    {
                        noGenerate = true;
                        break;

                    }
                }

                //If the index we have got by whichPoint is not occupied already then allow generation
                if(!noGenerate){
                    checkIfOcuupied[cNum] = whichPoint;
                    cNum++;
                    Instantiate(Palm, generatePoints[whichPoint].position, Quaternion.identity);
                }

            }
        }

        if (pattern == 1)
        {
            //First part of map contains palm trees
            for (int i = 0; i < noOfPalm; i++)
            {
                int whichPoint = UnityEngine.Random.Range(0, 34);

                //Checking if the generation point is already occupied or not
                noGenerate = false;
                for (int k = 0; k < checkIfOcuupied.Length; k++)
                {
                    if(whichPoint == checkIfOcuupied[k])
                    {
                        noGenerate = true;
                        break;

                    }
                }

                //If the index we have got by whichPoint is not occupied already then allow generation
                if(!noGenerate){
                    checkIfOcuupied[cNum] = whichPoint;
                    cNum++;
                    Instantiate(Palm, generatePoints[whichPoint].position, Quaternion.identity);
                }

            }


            //Next part of map contains rocks
            for (int i = 0; i < noOfRocks; i++)
            {
                int whichPoint = UnityEngine.Random.Range(0, 34);

                //Checking if the generation point is already occupied or not
                noGenerate = false;
                for (int k = 0; k < checkIfOcuupied.Length; k++)
                {
                    if(whichPoint == checkIfOcuupied[k])
                    {
                        noGenerate = true;
                        break;

                    }
                }

                //If the index we have got by whichPoint is not occupied already then allow generation
                if(!noGenerate){
                    checkIfOcuupied[cNum] = whichPoint;
                    cNum++;
                    Instantiate(Rocks, generatePoints[whichPoint].position, Quaternion.identity);
                }
            }

            //Next part of map contains trees
            for (int i = 0; i < noOfTrees; i++)
            {
                int whichPoint = UnityEngine.Random.Range(0, 34);

                //Checking if the generation point is already occupied or not
                for (int k = 0; k < checkIfOcuupied.Length; k++)
                {
                    if(whichPoint == checkIfOcuupied[k])
                    {
                        noGenerate = true;
                        break;

                    }
                    else{
                        noGenerate = false;
                    }
                }

                //If the index we have got by whichPoint is not occupied already then allow generation
                if(!noGenerate){
                    checkIfOcuupied[cNum] = whichPoint;
                    cNum++;
                    Instantiate(Tree, generatePoints[whichPoint].position, Quaternion.identity);
                }

            }
        }

        if (pattern == 2)
        {
            //First part of map contains rocks
            for (int i = 0; i < noOfRocks; i++)
            {
                int whichPoint = UnityEngine.Random.Range(0, 34);

                //Checking if the generation point is already occupied or not
                noGenerate = false;
                for (int k = 0; k < checkIfOcuupied.Length; k++)
                {
                    if(whichPoint == checkIfOcuupied[k])
                    {
                        noGenerate = true;
                        break;

                    }
                }

                //If the index we have got by whichPoint is not occupied already then allow generation
                if(!noGenerate){
                    checkIfOcuupied[cNum] = whichPoint;
                    cNum++;
                    Instantiate(Rocks, generatePoints[whichPoint].position, Quaternion.identity);
                }
            }
            

            //NextPart of map part of map contains palm trees
            for (int i = 0; i < noOfPalm; i++)
            {
                int whichPoint = UnityEngine.Random.Range(0, 34);

                //Checking if the generation point is already occupied or not
                noGenerate = false;
                for (int k = 0; k < checkIfOcuupied.Length; k++)
                {
                    if(whichPoint == checkIfOcuupied[k])
                    {
                        noGenerate = true;
                        break;

                    }
                }

                //If the index we have got by whichPoint is not occupied already then allow generation
                if(!noGenerate){
                    checkIfOcuupied[cNum] = whichPoint;
                    cNum++;
                    Instantiate(Palm, generatePoints[whichPoint].position, Quaternion.identity);
                }

            }


            
        //Next part of map part of map contains trees
            for (int i = 0; i < noOfTrees; i++)
            {
                int whichPoint = UnityEngine.Random.Range(0, 34);

                //Checking if the generation point is already occupied or not
                for (int k = 0; k < checkIfOcuupied.Length; k++)
                {
                    if(whichPoint == checkIfOcuupied[k])
                    {
                        noGenerate = true;
                        break;

                    }
                    else{
                        noGenerate = false;
                    }
                }

                //If the index we have got by whichPoint is not occupied already then allow generation
                if(!noGenerate){
                    checkIfOcuupied[cNum] = whichPoint;
                    cNum++;
                    Instantiate(Tree, generatePoints[whichPoint].position, Quaternion.identity);
                }

            }

        }








    }
}
