/*
 * Registers a scene tile with GridManager at the row and column encoded in its name, then syncs
 * GridManager's occupied list with the tile's isOccupy flag.
 */
using UnityEngine;

namespace Tiny.AI
{
    public class Grid : RoutingObject
    {
        void Awake()
        {
            spriteRenderer = GetComponent<SpriteRenderer>();
        }

        // Use this for initialization
        void Start()
        {

            // A name such as "2_3" gives x=2 (row) and y=3 (column).
            x = int.Parse(name.Split('_')[0]);
            y = int.Parse(name.Split('_')[1]);

            GridManager.Instance.SetGridArray(this.gameObject, x, y);

            if (isOccupy) {
                GridManager.Instance.AddOccupyGridList(gameObject);
            } else {
                GridManager.Instance.RemoveOccupyGridList(gameObject);
            }

            spriteRenderer.enabled = GridManager.Instance.editorMap;
            GetComponent<BoxCollider2D>().enabled = GridManager.Instance.editorMap;
        }
    }
}
