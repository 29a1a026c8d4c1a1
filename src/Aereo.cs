using UnityEngine;

public class Aereo : MonoBehaviour

{
    public GameObject Block;
    public float speed;

    // Update is called once per frame
    void Update()
    {
        // Facing is set from the absolute scale every frame instead of toggled, so repeated frames
        // on the same side never flip the sprite back.
        Vector3 scale = transform.localScale;
        //flipa sem o efeito do transform pq as vezes buga pq eu repe
        if (Block.transform.position.x > transform.position.x) //player fica virado para a direita
        {
            scale.x = Mathf.Abs(scale.x) * -1; //inverte o eixo x
            transform.Translate(speed * Time.deltaTime, 0, 0); //movimenta inimigo unitario pela velocidade para X=1
        }
        else
        {
            scale.x = Mathf.Abs(scale.x); // desinverte o eixo x
            transform.Translate(speed * Time.deltaTime * -1, 0, 0); //movimenta inimigo unitario pela velocidade para X=-1
        }
        // The sign of x alone decides facing, and the magnitude of the scale is kept.
        transform.localScale = scale; //passar valor de flip 
    }

}
