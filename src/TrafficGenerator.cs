/*
 * At startup this builds a pool of inactive enemy vehicles by cycling through the prefabs. After
 * that, every frame it tries to activate one pooled vehicle in a random lane, at a random distance
 * ahead of the player. This happens only when fewer than the maximum are active and a line probe
 * around the spot hits nothing. An activated vehicle gets a random speed, an optional criminal
 * marking and a direction set by the two-way mode. onVehicleRemoved deactivates and resets a
 * vehicle and frees its slot. Start must fill the lanes and the pool before LateUpdate runs.
 */
using UnityEngine;

public class TrafficGenerator : MonoBehaviour
{
    /// <summary>
    /// When true, no marking call is made, so a vehicle keeps whatever marking it already had.
    /// </summary>
    public bool regularCarsOnly = true;

    public int totalVehiclesCount = 20;

    public float minDistanceBetweenVehicles = 5f;

    public float minGenerationDistance = 30f;
    public float maxGenerationDistance = 50f;
    public int maxActiveVehicles = 4;

    public float aheadRemovingDistance = 60f;
    public float backRemovingDistance = 10f;

    public EnemyController[] vehicles;
    public PlayerController playerController;
    public TerrainController environmentController;

    /// <summary>
    /// A static array filled in Start from the RoadController lane x values, with index 0 to 3
    /// running from left to right.
    /// </summary>
    public static float[] lanePositions;

    /// <summary>
    /// In two-way mode lanes 0 and 1 carry oncoming traffic.
    /// </summary>
    public static bool IsTwoWay = false;
    /// <summary>
    /// Counts active vehicles. It goes up only on a successful spawn and down in onVehicleRemoved.
    /// </summary>
    public int vehicleCount;

    EnemyController[] vehiclesPool;

    void Start()
    {
        lanePositions = new float[4];
        lanePositions[0] = RoadController.track1X;
        lanePositions[1] = RoadController.track2X;
        lanePositions[2] = RoadController.track3X;
        lanePositions[3] = RoadController.track4X;

        vehicleCount = 0;

        initTraffic();
    }

    void LateUpdate()
    {
        // One spawn attempt is made per frame, and the int Range picks a lane from 0 to 3.
        GenerateVehicle(Random.Range(0, lanePositions.Length));
    }

    void GenerateVehicle(int laneIndex)
    {
        // At most maxActiveVehicles vehicles are active.
        if (vehicleCount >= maxActiveVehicles)
        {
            return;
        }

        // The int Range excludes its upper bound, so the index is in 0 .. Length - 1.
        int vehicleIndex = Random.Range(0, vehiclesPool.Length);
        EnemyController vehicle = vehiclesPool[vehicleIndex];
        // If the picked slot is busy, only the next slot is tried. For example, with a pool of 20,
        // a busy slot 19 ends the attempt for this frame.
        if (vehicle.gameObject.activeSelf)
        {
            if (vehicleIndex < vehiclesPool.Length - 1)
            {
                vehicle = vehiclesPool[vehicleIndex + 1];
            }
            else
            {
                return;
            }

            if (vehicle.gameObject.activeSelf)
            {
                return;
            }
        }

        // The lane is assigned before the spot is checked, so a vehicle that fails placement still
        // carries the new lane.
        vehicle.setLane(laneIndex, lanePositions[laneIndex]);

        // The spawn z falls between 30 and 50 units ahead of the player by default.
        float minGenerationPosition = playerController.transform.position.z + minGenerationDistance;
        float maxGenerationPosition = playerController.transform.position.z + maxGenerationDistance;

        float generationPositionZ = Random.Range(minGenerationPosition, maxGenerationPosition);

        Vector3 vehiclePosition = vehicle.transform.position;
        vehiclePosition.z = generationPositionZ;
        if (IsPositionAvailable(vehiclePosition))
        {
            vehicle.gameObject.SetActive(true);
            vehicle.transform.position = vehiclePosition;


            // The int Range excludes 18, so the speed is a whole number from 10 to 17.
            vehicle.velocityZ = Random.Range(10, 18);




            if(!regularCarsOnly)
            {
                // A value from 0 to 99 below 25 gives a 25 percent chance of a criminal.
                if(Random.Range(0, 100) < 25) 
                {
                    vehicle.MarkAsCriminal();
                }
                else 
                {
                    vehicle.MarkAsRegularCar();
                }
            }

            if (IsTwoWay)
            {
                vehicle.OvertakingEnabled = false;
                // Lanes 0 and 1, at x -3.3 and -1.2, face the player, and overtaking is turned off
                // for every vehicle in two-way mode.
                if (laneIndex < 2)
                {
                    vehicle.InitializeOppositeDirection();
                }
                else
                {
                    vehicle.InitializeNormalDirection();
                }
            }
            else
            {
                vehicle.InitializeNormalDirection();
            }


            vehicleCount++;
        }
        else
        {
            // A blocked spot leaves the vehicle inactive and uncounted, and another attempt
            // follows next frame.
            vehicle.gameObject.SetActive(false);
        }
    }

    bool IsPositionAvailable(Vector3 position)
    {
        Vector3 point1 = position;
        point1.y = -7.236f;
        // With the default 5, the probe runs from 10 before to 10 after the spawn z, a 20-unit
        // segment at the vehicle's current x and a fixed height.
        point1.z -= minDistanceBetweenVehicles * 2;

        Vector3 point2 = position;
        point2.y = -7.236f;
        point2.z += minDistanceBetweenVehicles * 2;

        return !Physics.Linecast(point1, point2);
    }

    void initTraffic()
    {
        // The pool size comes from totalVehiclesCount, not from the prefab count. For example, 20
        // slots with 3 prefabs use prefab indices 0, 1, 2, 0 and so on. An empty prefab array
        // makes the modulo throw.
        vehiclesPool = new EnemyController[totalVehiclesCount];

        for (int i = 0; i < totalVehiclesCount; i++)
        {
            int index = i % vehicles.Length;

            // Each clone is parented under this generator and starts inactive until
            // GenerateVehicle chooses it.
            Transform vehicle = Instantiate(vehicles[index].transform);
            vehicle.parent = transform;
            vehicle.gameObject.SetActive(false);

            EnemyController controller = vehicle.GetComponent<EnemyController>();

            // Gives each clone references to the player and to this generator.
            controller.playerController = playerController;
            controller.trafficGenerator = this;

            vehiclesPool[i] = controller;
        }
    }

    public void onVehicleRemoved(EnemyController vehicle)
    {
        // The vehicle is deactivated and its controller, damage and overtake state are reset, so
        // it comes back clean the next time GenerateVehicle picks it.
        vehicle.gameObject.SetActive(false);

        vehicle.Reset();
        vehicle.gameObject.GetComponent<EnemyDamageController>().Reset();
        vehicle.gameObject.GetComponent<Overtakee>().Reset();

        vehicleCount--;
    }
}
