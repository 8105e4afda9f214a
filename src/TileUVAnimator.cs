/*
 * Plays a sprite-sheet animation by scaling the texture to one tile and stepping its offset at
 * m_FPS frames per second, counted from level load. Start sets the scale, or disables the
 * component when there is no Renderer. Update picks a single-column path or a grid path. Both
 * paths skip the material write unless the frame index has changed since m_LatsIndex.
 */
using UnityEngine;

public class TileUVAnimator : MonoBehaviour
{
    public int  m_TileX = 1;
    public int  m_TileY = 1;
    public int  m_FPS = 1;

    Renderer    m_Renderer;
    
    Vector2     m_TextureScale = Vector2.zero;
    Vector2     m_OldTextureScale = Vector2.zero;	
    int         m_LatsIndex = -1;

    void Start()
    {
        m_TextureScale = new Vector2(1f / m_TileX, 1f / m_TileY);

        m_Renderer = GetComponent<Renderer>();
        if (m_Renderer == null)
        {
            enabled = false;
        }
        else
        {
            m_OldTextureScale = m_Renderer.material.GetTextureScale("_MainTex");

            // With a single column, the material's own horizontal scale is kept instead of
            // 1/m_TileX.
            if (m_TileX == 1)
            {
                m_TextureScale.x = m_OldTextureScale.x;
            }
            
            m_Renderer.material.SetTextureScale("_MainTex", m_TextureScale);
        }
    }

    void UpdateTileLine()
    {
        // With one column the frame count is m_TileY. For example, with m_TileY 4 and m_FPS 8, 1.3
        // s gives 10 % 4 = 2, so offset y is 1 - 0.5 = 0.5.
        int index = (int)(Time.timeSinceLevelLoad * m_FPS) % (m_TileX * m_TileY);
        if (index != m_LatsIndex)
        {
            float vIndexT = (float)index / m_TileY;

            var offset = new Vector2(1f, 1f - vIndexT);
            m_Renderer.material.SetTextureOffset("_MainTex", offset);
                        
            m_LatsIndex = index;
        }
    }

    void UpdateTile()
    {
        int index = (int)(Time.timeSinceLevelLoad * m_FPS) % (m_TileX * m_TileY);
        if (index != m_LatsIndex)
        {
            // Frames run in row-major order. With 4×2 tiles, index 5 is column 1, row 1, which
            // gives offset (0.25, 0.5).
            int hIndex = index % m_TileX;
            int vIndex = index / m_TileX;
            
            Vector2 offset = new Vector2(hIndex * m_TextureScale.x, 1f - (m_TextureScale.y * vIndex));
            m_Renderer.material.SetTextureOffset("_MainTex", offset);
                        
            m_LatsIndex = index;
        }
    }

    void Update()
    {
        if (GetComponent<Renderer>().isVisible)
        {
            if (m_TileX == 1)
            {
                UpdateTileLine();
            }
            else
            {
                UpdateTile();
            }
        }
    }
}
