using UnityEngine;

public class Terrestre : MonoBehaviour
{
    public GameObject player;
    public bool flip;
    public float speed;

    // Update is called once per frame
    void Update()
    {
        Vector3 scale = transform.localScale;
        //flipa sem o efeito do transform pq as vezes buga pq eu repe
        if (player.transform.position.x > transform.position.x) //player fica virado para a direita
        {
            // flip suits sprites drawn facing the other way. With flip true, scale x stays
            // positive while moving right and negative while moving left.
            scale.x = Mathf.Abs(scale.x) * -1 * (flip ? -1 : 1); //inverte o eixo x
            // Translate moves along local axes, which ignore scale, so the negative scale does not
            // reverse the movement.
            transform.Translate(speed * Time.deltaTime, 0, 0); //movimenta inimigo unitario pela velocidade para X=1
        }
        else
        {
            scale.x = Mathf.Abs(scale.x) * (flip ? -1 : 1); // desinverte o eixo x
            transform.Translate(speed * Time.deltaTime * -1, 0, 0); //movimenta inimigo unitario pela velocidade para X=-1
        }
        transform.localScale = scale; //passar valor de flip 
    }
}
