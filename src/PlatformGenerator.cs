/*
 * Builds the scrolling level ahead of the view each frame while the game is not over. Ground
 * alternates between two modes: solid runs, where plate segments are laid back to back 8 units
 * apart, and gap stretches of separate, randomly chosen platforms. A sky platform layer and two
 * feather streams run on their own triggers. A new piece is spawned once the newest piece's
 * Platform.limits.right drops below a threshold. Each new piece gets grass through CreateGrass.
 */
using UnityEngine;



[System.Serializable]
public class PlatformGenerator : MonoBehaviour {
	
	/// <summary>
	/// Must hold an object with a Platform component before the first Update, since its limits and
	/// position are read right away.
	/// </summary>
	public GameObject platform;
	public GameObject skyPlatform;

	private Vector3 platformPos;
	/// <summary>
	/// Perlin input for ground height. It advances only in gap mode, once per frame, so every plate
	/// in a solid run gets the same y.
	/// </summary>
	public float counter;
	public float skyCounter;

	private float skyPlatformHeight;

	public float solidPlatformInterval;
	/// <summary>
	/// Distance units a solid run lasts after startSolidPlatformPos. Start sets it to infinity, and
	/// while it is infinite the run's end test never passes.
	/// </summary>
	public float solidPlatformLength;
	public bool solidPlatformFlag;
	/// <summary>
	/// Holds the last seen flag value, so the frame a run begins is caught and
	/// startSolidPlatformPos is recorded once per run.
	/// </summary>
	private bool oldSolidPlatformFlag;

	/// <summary>
	/// Last plate of the current solid run; null means the next solid frame starts a new run with a
	/// left border.
	/// </summary>
	public GameObject oldPlateSegment;
    
    public int startSolidPlatformPos;

    public int nextObstaclePoint;
	
	public float featherTimer;
	public float featherInterval;

	public int featherCounter;

	public float skyFeatherTimer;
	public int skyFeatherCounter;

    
	/// <summary>
	/// Opens on a solid run. The first scheduled run lands 100 to 299 units in, because integer
	/// Random.Range excludes its max.
	/// </summary>
	void Start () {
		skyPlatformHeight = 12f;

		solidPlatformInterval = Random.Range(100, 300);
		solidPlatformLength = Mathf.Infinity;
        
		solidPlatformFlag = true;
	}

	void Update () {

		platformPos.x = 15;
		// PerlinNoise returns roughly 0 to 1, so y spans about -3 to 3.
		platformPos.y = Mathf.PerlinNoise(counter/250, 0) * 6 - 3;

		if(Input.GetKeyDown(KeyCode.P)){
			solidPlatformFlag = true;
		}

		//given a big jump in length - set flag (needed because potential accuracy issues)
		if(Globals.distance > solidPlatformInterval ){
			solidPlatformFlag = true;
		}

		//platform generator
		if(!Globals.gameOver){
			if(solidPlatformFlag){

				if(oldSolidPlatformFlag != solidPlatformFlag){
					startSolidPlatformPos = (int)Globals.distance;
					oldSolidPlatformFlag = solidPlatformFlag;
				}

				// No plate yet in this run, so the first one goes 7 units past the last gap
				// platform's right limit; a right limit of 10 puts the plate at x 17.
				if(!oldPlateSegment){

					var plate = (GameObject)Instantiate(Globals.data.plateSegment, Vector3.zero, Quaternion.identity);
					plate.transform.parent = Globals.platformContainer.transform;

					var limit = platform.GetComponent<Platform>().limits.right;
					var platePos = plate.transform.position;
					platePos.x = limit + 7;

					platePos.y = platformPos.y;
					plate.transform.position = platePos;
					oldPlateSegment = plate;
					platform = plate;

					//add left border
					var border = (GameObject)Instantiate(Globals.data.plateSegmentBorderL[Random.Range(0,4)], Vector3.zero, Quaternion.identity);
					border.transform.parent = platform.transform;
					border.transform.localPosition = Vector3.zero;

					CreateGrass(platform.GetComponent<Platform>(),platform.GetComponent<Platform>().type);
					
				}else if(oldPlateSegment.transform.position.x + 8 < 18 + Globals.worldOffset){

					// Appends the next plate once the last plate's right end (x + 8) is left of 18
					// + worldOffset, placing it exactly at that end so there are no holes. For
					// example, a last plate at 9.5 with offset 0 gives 17.5 < 18, so the new plate
					// goes at 17.5.
					var plate = (GameObject)Instantiate(Globals.data.plateSegment, Vector3.zero, Quaternion.identity);
					plate.transform.parent = Globals.platformContainer.transform;

					var platePos = plate.transform.position;
					platePos.x = oldPlateSegment.transform.position.x + 8;

					platePos.y = platformPos.y;
					plate.transform.position = platePos;
					oldPlateSegment = plate;
					platform = plate;
					CreateGrass(platform.GetComponent<Platform>(),platform.GetComponent<Platform>().type);

					// 30% chance, and only if this plate ends before the run does, distance is
					// past nextObstaclePoint and the state is neither menu nor startAnim.
					if(Random.value > 0.7f && Globals.distance + 8 < startSolidPlatformPos + solidPlatformLength && Globals.distance > nextObstaclePoint  && Globals.gameState != State.menu && Globals.gameState != State.startAnim){
						
						// Resulting odds: stone 50%, thorns 0.5 × 0.6 = 30%, saw 0.5 × 0.4 = 20%.
						var randomObstacle = Globals.data.stone;

						if(Random.value > 0.5f){
							randomObstacle = Globals.data.thorns;
							if(Random.value > 0.6f)
								randomObstacle = Globals.data.saw;
						}
						
						CreateObstacle(platform.GetComponent<Platform>(), randomObstacle);

                        nextObstaclePoint = (int)(Globals.distance + Random.Range(20,40));
					}
				}

				// The run ends once distance passes start plus length. The last plate gets a
				// mirrored right border at local x 8, the next run is set 100 to 299 units ahead
				// with a fresh length, and nulling oldPlateSegment makes that run start anew.
				if(!(Globals.distance <= startSolidPlatformPos + solidPlatformLength)){

					var border = (GameObject)Instantiate(Globals.data.plateSegmentBorderL[Random.Range(0,4)], Vector3.zero, Quaternion.identity);
					border.transform.parent = platform.transform;
					border.transform.localPosition = new Vector3(8,0,0);
					var borderScale = border.transform.localScale;
					borderScale.x = -1;
					border.transform.localScale = borderScale;

					solidPlatformFlag = false;
					oldSolidPlatformFlag = false;
					solidPlatformInterval = Globals.distance + Random.Range(100, 300);
					solidPlatformLength = Random.Range(100, 300);
					oldPlateSegment = null;
				}

			}else{

				// Large or small at even odds, then a 15% cracked override: about 42.5%, 42.5% and
				// 15%. Each array needs at least 4 entries.
				var platformVariations =  Globals.data.platformLarge[Random.Range(0, 4)];
				if(Random.value > 0.5f)
					platformVariations = Globals.data.platformSmall[Random.Range(0, 4)];

				if(Random.value > 0.85f)
					platformVariations = Globals.data.platformCracked[Random.Range(0, 4)];
                
                if(platform.GetComponent<Platform>().limits.right < 14){
					platform = (GameObject)Instantiate(platformVariations, platformPos, Quaternion.identity);
					var newPlatformPos = platform.transform.position;
					// The gap grows with speed: at max speed x is 21 to 23.5, at half speed 19 to
					// 20.25.
					newPlatformPos.x = 17 + Random.Range(4,6.5f) * Globals.globalSpeed / Globals.maxSpeed;
					platform.transform.position = newPlatformPos;
					platform.transform.parent = Globals.platformContainer.transform;

					CreateGrass(platform.GetComponent<Platform>(),platform.GetComponent<Platform>().type);
					
				}
				
				counter += 1;
				
			}

			//feather
			if(Time.time > featherTimer && Globals.gameState == State.game){

				// In a solid run the feather floats 0.4 to 3.6 above the newest plate; in gap mode
				// it sits a fixed 2.5 above.
				var temp = platform.transform.position.y + Random.Range(0.4f, 3.6f);

				if(!solidPlatformFlag)
					temp = platform.transform.position.y + 2.5f;
				
				CreateFeather(new Vector2(20,temp));
				featherTimer = Time.time + Random.Range(0.6f, 2.3f);

				// Delays drawn between 0.6 and 0.7 are cut to 0.2, so feathers come either 0.2 s
				// or 0.7 to 2.3 s apart.
				if(featherTimer < Time.time + 0.7f)
					featherTimer = Time.time + 0.2f;

				featherCounter ++;
			}


			//sky platform
			skyCounter += 1;
			// skyCounter rises every live frame, unlike counter, and a new sky platform appears
			// once the current one's right limit is below 14.
			if(skyPlatform.GetComponent<Platform>().limits.right < 14){
				skyPlatform = (GameObject)Instantiate(Globals.data.platformSky[Random.Range(0, 4)], new Vector3(15, 0,0), Quaternion.identity);

				var randomPosition = 0;
				if(Random.value > 0.92f)
					randomPosition = 10;
				
				var skyPos = skyPlatform.transform.position;
				skyPos.x = 18 + randomPosition + Random.Range(4,6.5f) * Globals.globalSpeed / Globals.maxSpeed;
				// 12 plus noise scaled to about -3 to 3, so sky y is about 9 to 15.
				skyPos.y = skyPlatformHeight + Mathf.PerlinNoise(skyCounter/180, 0) * 6 - 3;
				skyPlatform.transform.position = skyPos;


				CreateGrass(skyPlatform.GetComponent<Platform>(),skyPlatform.GetComponent<Platform>().type);
			}

			//sky feather
			if(Time.time > skyFeatherTimer && Globals.gameState == State.game){

				var temp = skyPlatform.transform.position.y + Random.Range(0.4f, 3.6f);

				// The random height is used only when the left limit is beyond 20 and the right
				// limit is at least 20; otherwise the feather sits 2.5 above.
				if(skyPlatform.GetComponent<Platform>().limits.right < 20 || skyPlatform.GetComponent<Platform>().limits.left <= 20)
					temp = skyPlatform.transform.position.y + 2.5f;

				
				CreateFeather(new Vector2(20,temp));
				skyFeatherTimer = Time.time + Random.Range(0.5f, 1.8f);

				if(skyFeatherTimer < Time.time + 0.6f)
					skyFeatherTimer = Time.time + 0.2f;

				skyFeatherCounter ++;
			}

		}
	}

	public GameObject CreateFeather(Vector2 pos){
		var temp = (GameObject)Instantiate(Globals.data.feather, Vector3.zero, Quaternion.identity);
		var featherPos = temp.transform.position;
		featherPos.x = pos.x;
		featherPos.y = pos.y;
		temp.transform.position = featherPos;

		return temp;
	}

	/// <summary>
	/// Parenting makes the obstacle move with its platform; it sits at the middle, length / 2, with
	/// z 0.5.
	/// </summary>
	public void CreateObstacle(Platform platform, GameObject obstacle){
		var go = (GameObject)Instantiate(obstacle, Vector3.zero, Quaternion.identity);
		go.transform.parent = platform.transform;
		go.transform.localPosition = new Vector3(platform.length /2f, 0, 0.5f);
	}

	/// <summary>
	/// Splits the platform into 2-unit slots, 8 of them or 4 for types 0, 3 and 4, and centres a
	/// grass line in each slot. Variant 0 has a 55% chance and variant 1 a 45% chance. Where the
	/// variant changes between slots, a bundle goes on their boundary at i*2. An edge tuft goes at
	/// each end. On type 2, pieces to the right of the fragment are reparented to it so they move
	/// with it.
	/// </summary>
	public void CreateGrass(Platform platform, int type){
		var numOfPlatform = 8;

		if(type == 0 || type == 3 || type == 4)
			numOfPlatform = 4;

		var lastPrefab = Globals.data.grassBundle.Length;
		var last = 0;
		
		for(var i = 0; i < numOfPlatform; i++){

			var lineDir = 1;
			if(Random.value > 0.45f)
				lineDir = 0;
			
			var grassLine = (GameObject)Instantiate(Globals.data.grassLine[lineDir], Vector3.zero, Quaternion.identity);
			grassLine.transform.parent = platform.transform;
			grassLine.transform.localPosition = new Vector3(i*2+1, 0, 0);


			if(lineDir == 1){
				var grassLineScale = grassLine.transform.localScale;
				grassLineScale.x = Sys.RandomSign();
				grassLine.transform.localScale = grassLineScale;
			}
			
			//add cracked parent
			if(type == 2){
				if(grassLine.transform.position.x - 1 > platform.cracked.fragment.position.x){
					grassLine.transform.parent = platform.cracked.fragment;
				}

				
				// A line whose span x-1 to x+1 straddles the fragment is removed. Setting last = 3
				// matches neither variant, so any slot but the first gets a bundle. Destroy is
				// deferred to the frame's end, so grassLine stays readable below.
				if(grassLine.transform.position.x - 1 < platform.cracked.fragment.position.x){
					if(grassLine.transform.position.x + 1 > platform.cracked.fragment.position.x){

						Destroy(grassLine);
						last = 3;
					}
				}
			}
			
			
			//regular grass
			
			if(i == 0)
				last = lineDir;
			
			//compare 
			if(i != 0 && last != lineDir){
				
				if(type == 2){
					var crackX = platform.cracked.fragment.position.x - platform.transform.position.x;
					// For example, crackX 7 qualifies slots 3 and 4 (8 > 7 > 4 and 10 > 7 > 6).
					// From then on in this call, the last bundle prefab is excluded.
					if(i*2 + 2 > crackX && i*2 - 2 < crackX){
						last = 3;
						lastPrefab = Globals.data.grassBundle.Length - 1;
					}
				}
				
				var grass = (GameObject)Instantiate(Globals.data.grassBundle[Random.Range(0,lastPrefab)], Vector3.zero, Quaternion.identity);
				grass.transform.parent = platform.transform;
				grass.transform.localPosition = new Vector3(i*2, 0, 0);
				last = lineDir;
				
				
				if(type == 2){
					if(grass.transform.position.x > platform.cracked.fragment.position.x)
						grass.transform.parent = platform.cracked.fragment;
				}
			}
			
			//side grass	
			
			var grassPrefab = Globals.data.grassBundleSideL;
			
			if(i == 0){
				var grassEdge = (GameObject)Instantiate(grassPrefab, Vector3.zero, Quaternion.identity);
				grassEdge.transform.parent = platform.transform;
				grassEdge.transform.localPosition = new Vector3(0, 0, 0);
				var rndScale = Random.Range(0.8f,1.1f);
				grassEdge.transform.localScale = new Vector3(rndScale, rndScale, 1);
			}
			
			// The right tuft is placed at platform.length with negative x scale so it faces the
			// other way.
			if(i == numOfPlatform - 1){
				var grassEdge = (GameObject)Instantiate(grassPrefab, Vector3.zero, Quaternion.identity);
				grassEdge.transform.parent = platform.transform;
				grassEdge.transform.localPosition = new Vector3(platform.length, 0, 0);
				var rndScale = Random.Range(0.8f,1.1f);
				grassEdge.transform.localScale = new Vector3(rndScale*-1, rndScale, 1);
				
				if(type == 2)
					grassEdge.transform.parent = platform.cracked.fragment;
			}

		}
	}

	/// <summary>
	/// Two passes. The first lays the edges and lines and marks in positionArray the slots that
	/// kept a variant-0 line. The second puts bundles where each marked run starts and ends. Only
	/// types 0 and 3 get 4 slots here.
	/// </summary>
	public void CreateGrass2(Platform platform, int type){
		var numOfPlatform = 8;

		if(type == 0 || type == 3)
			numOfPlatform = 4;
		
		var lastPrefab = Globals.data.grassBundle.Length;
		
		
		var positionArray = new bool[numOfPlatform];
		
		var gap = false;
		
		for(var i = 0; i < numOfPlatform; i++){
			
			if(i == 0){
				
				var grassEdge = (GameObject)Instantiate(Globals.data.grassBundleSideL, Vector3.zero, Quaternion.identity);
				grassEdge.transform.parent = platform.transform;
				grassEdge.transform.localPosition = new Vector3(0, 0, 0);
				var rndScale = Random.Range(0.8f,1.1f);
				grassEdge.transform.localScale = new Vector3(rndScale, rndScale, 1);
			}
			
			if(i == numOfPlatform - 1){
				var grassEdge = (GameObject)Instantiate(Globals.data.grassBundleSideL, Vector3.zero, Quaternion.identity);
				grassEdge.transform.parent = platform.transform;
				grassEdge.transform.localPosition = new Vector3(platform.length, 0, 0);
				var rndScale = Random.Range(0.8f,1.1f);
				grassEdge.transform.localScale = new Vector3(rndScale*-1, rndScale, 1);
				
				if(type == 2)
					grassEdge.transform.parent = platform.cracked.fragment;
			}
			
			
			
			GameObject grassLine;
			if(Random.value > 0.45f){
				grassLine = (GameObject)Instantiate(Globals.data.grassLine[0], Vector3.zero, Quaternion.identity);
				grassLine.transform.parent = platform.transform;
				grassLine.transform.localPosition = new Vector3(i*2+1, 0, 0);
				positionArray[i] = true;
				
				if(type == 2){
					if(grassLine.transform.position.x - 1 < platform.cracked.fragment.position.x){
						if(grassLine.transform.position.x + 1 > platform.cracked.fragment.position.x){
							
							Destroy(grassLine);
							positionArray[i] = false;
						}
					}
				}
			}else{
				grassLine = (GameObject)Instantiate(Globals.data.grassLine[1], Vector3.zero, Quaternion.identity);
				grassLine.transform.parent = platform.transform;
				grassLine.transform.localPosition = new Vector3(i*2+1, 0, 0);
				var grassLineScale = grassLine.transform.localScale;
				grassLineScale.x = Sys.RandomSign();
				grassLine.transform.localScale = grassLineScale;
				
				if(type == 2){
					if(grassLine.transform.position.x - 1 < platform.cracked.fragment.position.x){
						if(grassLine.transform.position.x + 1 > platform.cracked.fragment.position.x){
							
							Destroy(grassLine);
						}
					}
				}
			}
			
			//add cracked parent
			if(type == 2){
				if(grassLine.transform.position.x > platform.cracked.fragment.position.x){
					grassLine.transform.parent = platform.cracked.fragment;
				}
			}
			
		}
		
		
		for(var i = 0; i < numOfPlatform; i++){
			
			// For example, marks T,T,F,T give no bundle at slot 0, one at x 4 where the run ends
			// and one at x 6 where the next starts. A run reaching the last slot gets no closing
			// bundle.
			if(!gap && positionArray[i] == true){
				if(i != 0){
					var grass = (GameObject)Instantiate(Globals.data.grassBundle[Random.Range(0,lastPrefab)], Vector3.zero, Quaternion.identity);
					grass.transform.parent = platform.transform;
					grass.transform.localPosition = new Vector3(i*2, 0, 0);
					var rndScale = Random.Range(0.8f,1.1f);
					grass.transform.localScale = new Vector3(rndScale, rndScale, 1);
					
					if(type == 2){
						if(grass.transform.position.x > platform.cracked.fragment.position.x)
							grass.transform.parent = platform.cracked.fragment;
					}
				}
				
				gap = true;
				
			}
			
			if(gap && positionArray[i] == false){
				
				var grass = (GameObject)Instantiate(Globals.data.grassBundle[Random.Range(0,lastPrefab)], Vector3.zero, Quaternion.identity);
				grass.transform.parent = platform.transform;
				grass.transform.localPosition = new Vector3(i*2, 0, 0);
				var rndScale = Random.Range(0.8f,1.1f);
				grass.transform.localScale = new Vector3(rndScale, rndScale, 1);
				
				gap = false;
				
				if(type == 2){
					if(grass.transform.position.x > platform.cracked.fragment.position.x){
						grass.transform.parent = platform.cracked.fragment;
					}
				}
				
			}
		}
	}
}
