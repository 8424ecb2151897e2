/*
 * Destroys a block once its position passes the screen's left edge, first asking GameController
 * for a replacement and dropping the front entry of its BlockList.
 */
using UnityEngine;

public class Blocks : MonoBehaviour {

    private GameController _GameController;

    void Awake()
    {
        
    }

	void Start () {
        _GameController = FindObjectOfType<GameController>();
	}

    /// <summary>
    /// Set before Destroy so that a later frame cannot run destroyBlock again while the object
    /// still exists.
    /// </summary>
    bool stop = false;

    void Update()
    {

        if (Camera.main.WorldToScreenPoint(transform.position).x < 0f && !stop)
        {
            destroyBlock();
        }
    }
   
    void destroyBlock()
    {
        _GameController.CreateNewBlock();

        _GameController.BlockList.RemoveAt(0);
        stop = true;
        Destroy(gameObject);
    }
}
