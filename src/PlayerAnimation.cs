using UnityEngine;

public class PlayerAnimation : MonoBehaviour
{
    Animator _playerAnim;   

    // Start is called before the first frame update
    void Start()
    {
        _playerAnim = GetComponentInChildren<Animator>();     
    }

    // Update is called once per frame
    void Update()
    {
       
    }

    public void Move(float move)
    {
        // The absolute value is used, so left and right both give the same positive speed to the
        // animator.
        _playerAnim.SetFloat("Move", Mathf.Abs(move));
    }

    public void Jumping(bool jumping)
    {
        _playerAnim.SetBool("Jumping", jumping);
    }

    public void Sniffing(bool sniff)
    {
        _playerAnim.SetBool("Sniffing", sniff);
    }
}
