/*
 * Any Player-tagged object entering this trigger calls the game-over manager.
 */
using UnityEngine;

public class void_gameover : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            GameOverManager.Instance.AtivarGameOver();
        }
    }
}
