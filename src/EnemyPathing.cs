/*
 * Moves the object along its waypoints at a set speed, starting 0.3 s after Start at the first
 * waypoint, and destroys it after the last one is reached. ChallengeOn freezes it in place, and
 * ChallengeOff resumes it toward the same waypoint.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class EnemyPathing : MonoBehaviour
{
    [SerializeField] private List<Transform> _wayPoint;
    [SerializeField] private float _speed;
    private int _wayPointIntIndex;

    public bool _isChallengeIsOn;
    private bool _moonMoving;
    

    private void Start() 
    {
       _isChallengeIsOn = false;
        // The index is 0 here, so the object snaps to the first waypoint. The list must not be
        // empty.
        transform.position = _wayPoint[_wayPointIntIndex].transform.position;
        
        Invoke("MoonStartDelay", 0.3f);
    }

    private void Update()
    {   


        if (!_isChallengeIsOn) {

            if (_moonMoving == true) {
                Move();
            }
        }
        else {
            return;
        }
    }

    private void MoonStartDelay() {

        _moonMoving = true;

        }

    private void Move()
    {
        if (_wayPointIntIndex <= _wayPoint.Count - 1) {
            
            var _targetPosition = _wayPoint[_wayPointIntIndex].transform.position;
            var _movementThisFrame = _speed * Time.deltaTime;

            transform.position = Vector2.MoveTowards(transform.position, _targetPosition, _movementThisFrame);

            // Exact equality works because MoveTowards returns the target itself once the
            // remaining distance is within the step.
            if (transform.position == _targetPosition) {
                _wayPointIntIndex++;

            }
        }
        else {
            Destroy(gameObject);
        }
    }
    public void ChallengeOn() {
        _isChallengeIsOn = true;
    }
    public void ChallengeOff() {
        _isChallengeIsOn = false;
    }
}
