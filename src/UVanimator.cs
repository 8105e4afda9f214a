/*
 * Scrolls the main texture horizontally each frame at m_ScrollSpeed, starting from the material's
 * own offset.
 */
using UnityEngine;

public class UVanimator : MonoBehaviour 
{
    private Material    _material;
    public Vector2		_texOffset;
    
    /// <summary>
	/// 设置自动滚动的速度为 1
    /// </summary>
    public float		m_ScrollSpeed = 1f;

    void Start()
    {
        _material = gameObject.GetComponent<Renderer>().material;
        _texOffset = _material.GetTextureOffset("_MainTex");
    }
    void LateUpdate()
    {
        if (Time.timeScale > 0)
        {
            // Dividing by timeScale keeps the scroll rate in real time, and at timeScale 0
            // scrolling stops.
            _texOffset.x += Time.deltaTime / Time.timeScale * m_ScrollSpeed;
            _material.SetTextureOffset("_MainTex", _texOffset);
        }
        if (_texOffset.x > 1)
        {
            _texOffset.x = 0;
        }
    }
}
