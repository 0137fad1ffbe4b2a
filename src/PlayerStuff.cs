/*
 * Handles the player's mouse and keyboard input. A left click finds the first Projectile on a
 * collider under the cursor or on its parents. FixedUpdate then steers that projectile toward the
 * cursor every physics step, and releasing the button ends the drag. GameOver shows the ui object
 * and lets Space reload scene 1, and Escape quits at any time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class PlayerStuff : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to be enabled; any later instance destroys its own GameObject.
    /// </summary>
    public static PlayerStuff Instance;
    [SerializeField] private Camera cam;
    public LayerMask mouseOnly;
    /// <summary>
    /// The projectile being dragged; null when nothing is held, which FixedUpdate checks before
    /// steering.
    /// </summary>
    private Projectile projectile;
    public  bool Alive = true;
    public GameObject ui;
    /// <summary>
    /// Becomes true only through GameOver, and gates the Space restart.
    /// </summary>
    private bool gameOver = false;
    
    private void OnEnable()
    {
        if(Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void Update()
    {
            if (MouseButtonDown())
            {
                Projectile moveableObject = GetProjectileUnderMouse(out Vector2 pos);
                if (moveableObject != null)
                {
                    projectile = moveableObject;
                    projectile.StartDrag(pos);
                }
                object hitBubble = GetBubbleUnderMouse(out pos);
                if (hitBubble != null)
                {
                }
            }
            else if (MouseButtonUp() && projectile)
            {
                projectile.StopDrag();
                // Cleared so FixedUpdate stops driving the released projectile.
                projectile = null;
            }

            if (gameOver && Input.GetKeyDown(KeyCode.Space))
            {
                SceneManager.LoadScene(1);
            }

            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Application.Quit();
            
            }
    }

    private object GetBubbleUnderMouse(out Vector2 mousePosition)
    {
        mousePosition = cam.ScreenToWorldPoint(Input.mousePosition);
        RaycastHit2D[] hit =
            Physics2D.RaycastAll(mousePosition, Vector2.zero, Mathf.Infinity, mouseOnly);
        
        foreach (var h in hit)
        {
            Projectile found = h.collider.GetComponentInParent<Projectile>();
            if (found != null)
            {
                return found;
            }
        }


        return null;
    }
    bool MouseButtonDown()
    {
        return Input.GetMouseButtonDown(0);
        
    }
    
    bool MouseButtonUp()
    {
        return Input.GetMouseButtonUp(0);
        
    }
    private Projectile GetProjectileUnderMouse(out Vector2 mousePosition)
    {
        mousePosition = cam.ScreenToWorldPoint(Input.mousePosition);
        // A zero-direction cast with infinite distance returns the colliders that overlap the
        // point itself, limited to the mouseOnly layers.
        RaycastHit2D[] hit =
            Physics2D.RaycastAll(mousePosition, Vector2.zero, Mathf.Infinity, mouseOnly);
        foreach (var h in hit)
        {
            if ( h.collider.GetComponentInParent<Projectile>() != null)
            {
                return h.collider.GetComponentInParent<Projectile>();
            }
        }

        return null;

    }

    private void FixedUpdate()
    {
        if (projectile != null)
        {
            // The Vector3 converts implicitly to the Vector2 that DragObject takes, which drops z.
            Vector3 mousePos = cam.ScreenToWorldPoint(Input.mousePosition);

            projectile.DragObject(mousePos);
        }
    }

    public void GameOver()
    {
        ui.SetActive(true);
        gameOver = true;
    }
}
