/*
 * Runs the player each frame: it sets a one-frame sniff flag, checks for ground with two downward
 * rays, jumps, moves horizontally, then updates the animation and which way the sprite faces.
 * AddItems raises the public item count and refreshes GameManager's display. AnimationSound plays
 * the walk sound only while there is horizontal input.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    [SerializeField] private float _speed = 1f;
    [SerializeField] private int _jumpHight = 1;
    Rigidbody2D _rigidbody2D;
    PlayerAnimation _pAnim;
    SpriteRenderer _PSpriteRenderer;
    [SerializeField] private float _rayLength = 1f;
    /// <summary>
    /// The mask has only bit 8 set, so the ground rays hit only colliders on layer 8.
    /// </summary>
    private LayerMask _ground = 1 << 8;
    Sound _sound;
    private float _horizontalInput;
    private bool _isGrounded;
    public int items;

    // Start is called before the first frame update
    void Start()
    {
        _rigidbody2D = GetComponent<Rigidbody2D>();
        _pAnim = GetComponent<PlayerAnimation>();
        _PSpriteRenderer = GetComponentInChildren<SpriteRenderer>();
        _sound = GetComponent<Sound>();
    }

    // Update is called once per frame
    void Update()
    {
        // GetKeyDown is true only on the frame of the press, so the sniffing flag is set for that
        // one frame and cleared on the next.
        if (Input.GetKeyDown(KeyCode.E) && _isGrounded == true)
        {
            _pAnim.Sniffing(true);
            
        }
        else 
        {
            _pAnim.Sniffing(false);           
        }


            movement();
            Animations();       
    }
   
    private void movement()
    {
        // Ground check - cast 2 rays one from each point of the capsule collider
        RaycastHit2D _onGroundLeft = Physics2D.Raycast(new Vector2(transform.position.x -0.5f, transform.position.y), Vector2.down, _rayLength, _ground);
        RaycastHit2D _onGroundRight = Physics2D.Raycast(new Vector2(transform.position.x + 0.5f, transform.position.y), Vector2.down, _rayLength, _ground);

        // Either ray hitting is enough, so standing with one edge over a gap still counts as
        // grounded.
        if (_onGroundLeft.collider != null || _onGroundRight.collider != null)
        {
            _isGrounded = true;            
            _pAnim.Jumping(false);
        }
        else
        {
            _isGrounded = false;
        }

        // Jumping
        if (Input.GetKeyDown(KeyCode.Space) && _isGrounded == true)
        {
            _rigidbody2D.AddForce((Vector2.up) * _jumpHight);
            _pAnim.Jumping(true);
            
        }

        // Moving on X
        _horizontalInput = Input.GetAxis("Horizontal");
        // Translate moves the transform directly rather than through the rigidbody's velocity.
        // GetAxis is smoothed, so the speed ramps between -1 and 1.
        transform.Translate(Vector2.right * _horizontalInput * _speed * Time.deltaTime);

    }

    public void AddItems()
    {
        items++;
        GameManager.instance.ShowItems();
    }

    private void Animations()
    {
        //aniamtion on move
        _pAnim.Move(_horizontalInput);
        // Zero input leaves flipX unchanged, so the sprite keeps its last facing when the player
        // stops.
        if (_horizontalInput < 0)
        {
            _PSpriteRenderer.flipX = false;
        }
        else if (_horizontalInput > 0)
        {
            //flip of sprite Renderer
            _PSpriteRenderer.flipX = true;
        }
    }

    public void AnimationSound()
    {
        if (_horizontalInput < 0 || _horizontalInput > 0)
        {
            _sound.WalkSound();
        }
    }
}
