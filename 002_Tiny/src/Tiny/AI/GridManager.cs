/*
 * Holds the tile grid used for path-finding. InitAIPath instantiates a row-by-column set of tiles
 * named "row_col", and each tile registers itself into GridArray in its Start. GetPath and click
 * handling rebuild every tile's isCanMove from the occupied list, hand the grid to Routing, and
 * then step through the returned route in a coroutine. In edit mode, Update lets a designer paint
 * tiles as blocked or clear them with the mouse. GridArray must be fully populated before any path
 * query, because GetMoveMap reads every cell.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Tiny.AI
{
    public class GridManager : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake; when more than one GridManager wakes, the last one wins.
        /// </summary>
        public static GridManager Instance;

        public int mapColumnCount=9;
        public int mapRowCount=9;
        public float itemSize=1.2f;

        /// <summary>
        /// Indexed [row, column] and sized once in Awake from the counts, so later changes to
        /// mapRowCount or mapColumnCount do not resize it.
        /// </summary>
        private GameObject[,] GridArray;
        [HideInInspector]
        public List<RoutingObject> routeList = new List<RoutingObject>();
        public List<GameObject> OccupyGridList = new List<GameObject>();
        /// <summary>
        /// Receives every tile passed to RemoveOccupyGridList, whether or not that tile was
        /// occupied.
        /// </summary>
        public List<GameObject> canMoveGridList = new List<GameObject>();

        private GameObject selectGrid;

        private Camera camera2D;

        public GameObject itemAICache;
        public List<GameObject> itemList = new List<GameObject>();

        /// <summary>
        /// Edit mode makes tiles visible and clickable and lets Update accept painting.
        /// </summary>
        public bool editorMap;
        public bool showAIpath;
        void Awake()
        {
            Instance=this;

            GridArray =new GameObject[mapRowCount,mapColumnCount];
            // A camera tagged 2DCamera must exist; Update converts mouse positions through it.
            camera2D = GameObject.FindGameObjectWithTag("2DCamera").GetComponent<Camera>();
        }

        //初始化所有的格子
        public void InitAIPath()
        {
            int[,] AIpath = new int[mapRowCount, mapColumnCount];
            for (int i = 0; i < AIpath.GetLength(0); i++)
            {
                for (int j = 0; j < AIpath.GetLength(1); j++)
                {
                    GameObject cache = GameObject.Instantiate(itemAICache, transform);
                    // Columns run right and rows run down, e.g. i=2, j=3 with itemSize 1.2 sits at
                    // (3.6, -2.4).
                    cache.transform.localPosition = new Vector3(j * itemSize, -i * itemSize);
                    cache.SetActive(true);
                    // The name carries the coordinates that Grid.Start parses back into x and y.
                    cache.name = i.ToString() + "_" + j.ToString();
                    itemList.Add(cache);
                }
            }
        }

        public void ClearAIPath()
        {
            for (int i = 0; i < itemList.Count; i++)
            {
                // DestroyImmediate removes the tiles at once, including in the editor outside play
                // mode.
                DestroyImmediate(itemList[i]);
            }
            itemList.Clear();
        }

        /// <summary>
        /// 将格子存储到数组中
        /// </summary>
        /// <param name="go"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public void SetGridArray(GameObject go, int x, int y)
        {
            GridArray[x, y] = go;
        }

        public GameObject GetGridArray(int x, int y)
        {
            return GridArray[x, y];
        }

        /// <summary>
        /// 获取走地图的路径
        /// </summary>
        /// <returns></returns>
        private Grid[,] GetMoveMap()
        {
            // Every call recomputes isCanMove for every tile from OccupyGridList membership, so
            // that list alone decides which tiles are blocked; an empty cell in GridArray throws
            // here.
            Grid[,] moveMap = new Grid[mapRowCount, mapColumnCount];

            for (int i = 0; i < mapRowCount; i++)
            {
                for (int j = 0; j < mapColumnCount; j++)
                {
                    if (OccupyGridList.Contains(GridArray[i, j]))
                    {
                        GridArray[i, j].GetComponent<Grid>().isCanMove = false;
                    } else {
                        GridArray[i, j].GetComponent<Grid>().isCanMove = true;
                    }

                    moveMap[i, j] = GridArray[i, j].GetComponent<Grid>();
                }
            }

            return moveMap;
        }

        /// <summary>
        /// 点击
        /// </summary>
        /// <param name="selectObj"></param>
        private void OnClickGrid(GameObject selectObj)
        {
            // The first click stores the start tile; the second routes from it to the clicked tile
            // and clears the selection whether or not a route was found.
            if (selectGrid == null) {
                selectGrid = selectObj;
            } else {
                RoutingObject[,] mapArray = GetMoveMap();
                RoutingObject startObj = selectGrid.GetComponent<RoutingObject>();
                RoutingObject endObj = selectObj.GetComponent<RoutingObject>();
                if (Routing.Instance.IsRouting(startObj, endObj, mapArray))
                {
                    Debug.Log("判断可以通过");
                    // Tints the start tile cyan on success.
                    startObj.gameObject.GetComponent<SpriteRenderer>().color = Color.cyan;
                    // The route goes into routeList, which the parameterless MoveGrid walks and
                    // then empties.
                    routeList.AddRange(Routing.Instance.GetRoute());
                    MoveBall();
                }
                else
                {
                    Debug.LogError("不能移动到当前位置...");
                }

                selectGrid = null;
            }
        }

        /// <summary>
        /// 入口方法 - 移动小球
        /// </summary>
        /// <param name="_startObj"></param>
        /// <param name="_endObj"></param>
        /// <returns></returns>
        public List<RoutingObject> GetPath(GameObject _startObj, GameObject _endObj)
        {
            // Returns the route from _startObj to _endObj, or an empty list when Routing reports
            // no path; both objects need a RoutingObject component.
            List<RoutingObject> returnList = new List<RoutingObject>();

            RoutingObject[,] mapArray = GetMoveMap();
            RoutingObject startObj = _startObj.GetComponent<RoutingObject>();
            RoutingObject endObj = _endObj.GetComponent<RoutingObject>();

            //判断能否移动
            if (Routing.Instance.IsRouting(startObj, endObj, mapArray))
            {
                returnList.AddRange(Routing.Instance.GetRoute());
                // The coroutine gets its own copy of the route, which it clears after stepping
                // through it, about 0.05 s per tile later.
                MoveBall(new List<RoutingObject>(returnList));
            }
            else
            {
                Debug.LogError("不能移动到当前位置...");
            }

            return returnList;
        }

        //移动小球
        private void MoveBall()
        {
            StartCoroutine(MoveGrid());
        }

        //移动小球
        private void MoveBall(List<RoutingObject> pathObjects)
        {
            StartCoroutine(MoveGrid(pathObjects));
        }

        //动态显示路径
        IEnumerator<WaitForSeconds> MoveGrid()
        {
            for (int i = 0; i < routeList.Count; i++)
            {
                GameObject go = GetGridArray(routeList[i].x, routeList[i].y);

                // One step every 0.05 s, so a 10-tile route finishes after about 0.5 s.
                yield return new WaitForSeconds(.05f);
            }
            routeList.Clear();
        }

        //动态显示路径
        IEnumerator<WaitForSeconds> MoveGrid(List<RoutingObject> pathObjects)
        {
            for (int i = 0; i < pathObjects.Count; i++)
            {
                GameObject go = GetGridArray(pathObjects[i].x, pathObjects[i].y);

                yield return new WaitForSeconds(.05f);
            }
            pathObjects.Clear();
        }

        /// <summary>
        /// 加入占用的格子列表
        /// </summary>
        /// <param name="go"></param>
        public void AddOccupyGridList(GameObject go)
        {
            // Tiles already listed are ignored; in edit mode a newly blocked tile is shown in red.
            if (!OccupyGridList.Contains(go))
            {
                go.GetComponent<Grid>().isOccupy = true;
                if (editorMap) {
                    go.GetComponent<SpriteRenderer>().enabled = true;
                    go.GetComponent<SpriteRenderer>().color = Color.red;
                }
                OccupyGridList.Add(go);
            }
        }

        /// <summary>
        /// 清除占用的格子列表
        /// </summary>
        /// <param name="go"></param>
        public void RemoveOccupyGridList(GameObject go)
        {
            // Only listed tiles get unmarked and hidden.
            if (OccupyGridList.Contains(go))
            {
                go.GetComponent<Grid>().isOccupy = false;
                if (editorMap)
                {
                    go.GetComponent<SpriteRenderer>().enabled = false;
                }
                OccupyGridList.Remove(go);
            }
            canMoveGridList.Add(go);
        }


        /// <summary>
        /// 清空路径
        /// </summary>
        public void ClearPathFun()
        {
            Debug.Log("清空所有格子的状态...");

            // Resets the click selection and hides every tile but leaves OccupyGridList untouched,
            // so blocked tiles still block routing.
            selectGrid = null;

            for (int i = 0; i < mapRowCount; i++)
            {
                for (int j = 0; j < mapColumnCount; j++)
                {
                    GridArray[i, j].GetComponent<SpriteRenderer>().enabled=false;
                }
            }
        }

        private void ClearFun()
        {
            Debug.Log("清空所有格子的状态...");

            // Unlike ClearPathFun, this also empties OccupyGridList; the tiles' isOccupy flags are
            // not reset.
            selectGrid = null;
            OccupyGridList.Clear();

            for (int i = 0; i < mapRowCount; i++)
            {
                for (int j = 0; j < mapColumnCount; j++)
                {
                    GridArray[i, j].GetComponent<SpriteRenderer>().enabled = false;
                }
            }
        }

        // Update is called once per frame
        void Update()
        {
            if (editorMap)
            {
                // While the left button is held, tiles under the cursor are unblocked; releasing
                // it with Space held blocks the tile under the cursor. Only tiles created by
                // InitAIPath, those in itemList, are affected.
                if (Input.GetMouseButtonUp(0) && Input.GetKey(KeyCode.Space))
                {
                    Collider2D[] collider2DArray = Physics2D.OverlapPointAll(camera2D.ScreenToWorldPoint(Input.mousePosition));
                    if (collider2DArray.Length != 0)
                    {
                        foreach (var item in collider2DArray)
                        {
                            if (itemList.Contains(item.gameObject))
                            {
                                AddOccupyGridList(item.gameObject);
                            }
                        }
                    }
                }
                else if (Input.GetMouseButton(0))
                {
                    Collider2D[] collider2DArray = Physics2D.OverlapPointAll(camera2D.ScreenToWorldPoint(Input.mousePosition));
                    if (collider2DArray.Length != 0)
                    {
                        foreach (var item in collider2DArray)
                        {
                            if (itemList.Contains(item.gameObject))
                            {
                                RemoveOccupyGridList(item.gameObject);
                            }
                        }
                    }
                }
            }
        }
    }
}
