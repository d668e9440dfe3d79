/*
 * Awake caches the renderer, polygon collider and rigidbody from a direct child named Sprite.
 * Without that child, Find returns null and Awake throws. Subclasses that override Awake must call
 * the base version to keep these references.
 */
using UnityEngine;

namespace Tiny.Battle
{
    /// <summary>
    /// 2D地图上的精灵对象(建筑、租客)：子节点"Sprite"上的精灵图、碰撞体与刚体
    /// </summary>
    public class SpriteBase : MonoBehaviour
    {
        public SpriteRenderer spriteRender;
        public PolygonCollider2D pCollider2D;
        public Rigidbody2D rigid2D;

        protected virtual void Awake()
        {
            Transform sprite = transform.Find("Sprite");
            spriteRender = sprite.GetComponent<SpriteRenderer>();
            pCollider2D = sprite.GetComponent<PolygonCollider2D>();
            rigid2D = sprite.GetComponent<Rigidbody2D>();
        }

        protected virtual void Update()
        {
        }
    }
}
