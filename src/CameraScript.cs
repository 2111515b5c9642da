/*
 * Keeps the camera on every registered player. Each frame it takes the axis-aligned bounding box
 * of their positions, moves this object toward the box centre plus offset, and eases Camera.main's
 * orthographic size toward the box's diagonal length. The player set changes only through
 * RegisterToCamera and DeregisterFromCamera. With no players registered, nothing moves or resizes.
 */
using UnityEngine;
using System.Collections.Generic;
public class CameraScript : MonoBehaviour
{

        [SerializeField] float MaxDistance;
        Vector3 MidPoint;
        Vector3 Max;
        Vector3 Min;
        [SerializeField] Vector3 offset;
        float targetCameraSize;
        List<Player> players = new List<Player>();


    // Use this for initialization
    void Start ()
		{
				
    }

    // Update is called once per frame
    void Update ()
		{
                  // An empty list would make players[0] throw, so the whole update is skipped
                  // until someone registers.
                  if (players.Count > 0)
                  {
                        // Seeding both corners from the first player keeps Min no greater than Max
                        // on every axis. That is why each else-if below can skip the second test
                        // once the first succeeds.
                        Max = players[0].transform.position;
                        Min = players[0].transform.position;

                        foreach (Player player in players)
                        {
                              if (Max.x < player.transform.position.x)
                                    Max.x = player.transform.position.x;
                              else if (Min.x > player.transform.position.x)
                                    Min.x = player.transform.position.x;

                              if (Max.y < player.transform.position.y)
                                    Max.y = player.transform.position.y;
                              else if (Min.y > player.transform.position.y)
                                    Min.y = player.transform.position.y;

                              if (Max.z < player.transform.position.z)
                                    Max.z = player.transform.position.z;
                              else if (Min.z > player.transform.position.z)
                                    Min.z = player.transform.position.z;

                        }

                        MidPoint = (Min + Max) / 2;

                        // The midpoint can never exceed Max.y, so only the lower bound matters. It
                        // keeps the target within MaxDistance below the highest player.
                        MidPoint.y = Mathf.Clamp(MidPoint.y, Max.y - MaxDistance, Max.y);
                        MidPoint.x = 0f;

                        // Moves at most 22 units per second, so large jumps are spread over
                        // several frames.
                        transform.position = Vector3.MoveTowards(transform.position, MidPoint + offset, 22f* Time.deltaTime);
                        // The box diagonal sets the view size; for example, corners (0,0,0) and
                        // (3,4,0) give 5, which is then kept between 4 and MaxDistance.
                        targetCameraSize = Mathf.Clamp((Min - Max).magnitude, 4, MaxDistance);

                        // Both branches add (target - size) * deltaTime * 2, an exponential
                        // approach. For example, size 10, target 6 and deltaTime 0.02 give a new
                        // size of 9.84.
                        if (Camera.main.orthographicSize > targetCameraSize)
                              Camera.main.orthographicSize += (Camera.main.orthographicSize - targetCameraSize) * Time.deltaTime * -2f;
                        else if (Camera.main.orthographicSize < targetCameraSize)
                              Camera.main.orthographicSize += (targetCameraSize - Camera.main.orthographicSize) * Time.deltaTime * 2f;
                  }
    }

        public void RegisterToCamera(Player playerToRegister)
        {
              // List.Add accepts duplicates, and Remove drops only the first match, so a player
              // registered twice needs two deregistrations.
              players.Add(playerToRegister);
        }

        public void DeregisterFromCamera(Player playerToDeregister)
        {
              players.Remove(playerToDeregister);
        }
}
