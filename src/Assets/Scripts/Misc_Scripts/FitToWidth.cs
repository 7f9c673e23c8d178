/*
 * Every frame, scales this object's sprite uniformly so its width matches the width the main
 * orthographic camera shows.
 */
using UnityEngine;

public class FitToWidth : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        fitCameraWidth();
    }

    void fitCameraWidth()  {  
    
        SpriteRenderer mySpriteRenderer = (SpriteRenderer) GetComponent("Renderer");

        // Leaves the scale unchanged when the object has no renderer.
        if (mySpriteRenderer == null) {
          return;
        }

        mySpriteRenderer.sprite.texture.filterMode = FilterMode.Point;

        double spriteWidth, worldHeight;
        spriteWidth = mySpriteRenderer.sprite.bounds.size.x;
        Debug.Log("width: " + spriteWidth);
        worldHeight = Camera.main.orthographicSize * 2.0;

        double screenRatio;
        // This is the visible world width. Orthographic size 5 gives a height of 10, and a 1920 by
        // 1080 screen gives 10 / 1080 * 1920 ≈ 17.78.
        screenRatio = worldHeight/Screen.height*Screen.width;
        
        // Sprite bounds are in unscaled sprite units, so running this each frame gives the same
        // scale; a 4-unit sprite gets 17.78 / 4 ≈ 4.44.
        transform.localScale = new Vector2(1,1) * (float)(screenRatio/spriteWidth);
    }

    void fitCameraHeight()  {  
    
        SpriteRenderer mySpriteRenderer = (SpriteRenderer) GetComponent("Renderer");

        if (mySpriteRenderer == null) {
          return;
        }

        mySpriteRenderer.sprite.texture.filterMode = FilterMode.Point;

        double spriteWidth, worldHeight;
        spriteWidth = mySpriteRenderer.sprite.bounds.size.x;
        worldHeight = Camera.main.orthographicSize * 2.0;

        transform.localScale = new Vector2(1,1) * (float)(worldHeight/spriteWidth);
    }
}
