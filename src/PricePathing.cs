/*
 * Moves its object along the waypoints of a ChallengeWaveConfig at the config's move speed,
 * starting on the first waypoint and removing the object after the last. SetWave must be called
 * before Start runs, because Start reads the waypoint list from the config. Movement begins 0.3
 * seconds after Start, when the invoked StartDelay sets the flag Update checks. ChallengeOn and
 * ChallengeOff only set _isChallengeIsOn.
 */
using System.Collections.Generic;
using UnityEngine;

public class PricePathing : MonoBehaviour
{
    ChallengeWaveConfig _challengeWaveConfig;
    
    List<Transform> _wayPoint;

    int _wayPointIntIndex = 0;

    public bool _isChallengeIsOn;

    private bool _startDelay;
    // Start is called before the first frame update
    void Start()
    {
        _wayPoint = _challengeWaveConfig.GetWayPoints();
        transform.position = _wayPoint[_wayPointIntIndex].transform.position;
        // Invoke finds StartDelay by its name string, so renaming that method breaks the delay.
        Invoke("StartDelay", .3f);
        
    }

    // Update is called once per frame
    void Update()
    {
        if(_startDelay)
        {
            Move();
        }
        else{return;}
        
    }

    void StartDelay()
    {
        _startDelay = true;
    }

    public void SetWave(ChallengeWaveConfig challengeWaveConfig)
    {
        _challengeWaveConfig = challengeWaveConfig;
    }

    void Move()
    {
        // With 3 waypoints the index runs 0 to 2; after reaching the third it becomes 3, and the
        // next frame removes the object.
        if(_wayPointIntIndex <= _wayPoint.Count -1)
        {
            var targetPosition = _wayPoint[_wayPointIntIndex].transform.position;
            var moveSpeed = _challengeWaveConfig.GetMoveSpeed() * Time.deltaTime;

            transform.position = Vector2.MoveTowards(transform.position,targetPosition, moveSpeed); 
            // The index advances only on the frame MoveTowards lands on the target.
            if(transform.position == targetPosition)
            {
                _wayPointIntIndex++;
               
            }
           
        }
        else
        {
            Destroy(gameObject);
        }
        
    }

    public void ChallengeOn()
    {
        _isChallengeIsOn = true;
    }

    public void ChallengeOff()
    {
        _isChallengeIsOn = false;
    }
}
