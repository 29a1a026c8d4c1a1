/*
 * Switches the scene between two layouts based on this object's height. Above y 5.2, the layer
 * sorts at -1, the leaves collider turns on, and the light, background and ray objects turn off.
 * At or below that height the reverse applies, with sorting order 20.
 */
using UnityEngine;

public class LeavesTrigger : MonoBehaviour
{
    [SerializeField] private SpriteRenderer layer;
    [SerializeField] GameObject playerlight;
    [SerializeField] GameObject background;
    [SerializeField] GameObject leaves_collider;
    [SerializeField] GameObject back_rays;
    [SerializeField] GameObject rays;
    [SerializeField] GameObject tucanos;



    private void Update()
    {
        if (transform.position.y > 5.2)
        {
            layer.sortingOrder = -1;
            back_rays.SetActive(false);
            playerlight.SetActive(false);
            background.SetActive(false);
            leaves_collider.SetActive(true);
            rays.SetActive(false);
          

        }
        else
        {
            layer.sortingOrder = 20;
            back_rays.SetActive(true);
            playerlight.SetActive(true);
            leaves_collider.SetActive(false);
            background.SetActive(true);
            rays.SetActive(true);
            
        }
    }
}
