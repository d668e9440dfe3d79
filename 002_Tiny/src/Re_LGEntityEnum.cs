/// <summary>
/// Furniture, fixed-wall and shadow-tile category enums; None is the zero default for
/// FurnitureType.
/// </summary>
[System.Serializable]
public enum FurnitureType
{
    None,
    //固定墙
    FixWall,

    //墙壁
    Wall,

    //地板
    Floor,

    WallPos,

};

public enum FixWallType
{
    FixdWall,
    //窗户
    Window,
    //门框
    DoorFrame,
    //内门
    InDoor,
    //外门
    OutDoor,
}

public enum ShadowTileType
{
	AllTiles,
	ColliderOnly
}
