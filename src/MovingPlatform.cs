/*
 * Moves a platform in a loop through a list of checkpoint transforms at a fixed speed. It carries
 * objects on layer 10 by parenting them to itself while they touch it. Start snaps the platform
 * onto the first checkpoint, so that target is reached at once and the platform heads for the
 * second.
 */
using System.Collections.Generic;
using UnityEngine;

public class MovingPlatform : MonoBehaviour
{
    [SerializeField] private List<Transform> _checkPointsList;
    private int _checkPointCounter;
    private int _maxCheckPoinCounter;
    private Transform _nextCheckPoint;
    [SerializeField] private float _moveSpeed;
    private float _marginOfError = 0.1f;

    // Start is called before the first frame update
    void Start()
    {
        transform.position = _checkPointsList[0].position;
        _nextCheckPoint = _checkPointsList[_checkPointCounter];
        _maxCheckPoinCounter = _checkPointsList.Count;
        // This holds the last valid index. With three checkpoints it is 2, and the counter wraps
        // from 2 back to 0.
        _maxCheckPoinCounter--;
    }

    // Update is called once per frame
    void Update()
    {
        MoveToNextCheckPoint();
        // MoveTowards never overshoots the target, so the platform comes within the 0.1 margin as
        // it arrives.
        if(Vector2.Distance(transform.position, _nextCheckPoint.position) < _marginOfError)
        {
            ChangeNextPlatformID();
        }
    }

    private void MoveToNextCheckPoint()
    {
        transform.position = Vector2.MoveTowards(transform.position, _nextCheckPoint.position, _moveSpeed * Time.deltaTime);
    }

    private void ChangeNextPlatformID()
    {        
        _checkPointCounter++;
        if (_checkPointCounter > _maxCheckPoinCounter)
        {
            _checkPointCounter = 0;
        }       
        _nextCheckPoint = _checkPointsList[_checkPointCounter];
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.layer == 10)
        {
            collision.collider.transform.SetParent(transform);
        }
    }
    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.layer == 10)
        {           
            collision.collider.transform.SetParent(null);
        }
    }
}
