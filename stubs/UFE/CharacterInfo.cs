// Stand-in for UFE's fighter data and the types its events hand on.
using UnityEngine;

public class CharacterInfo : ScriptableObject
{
    public string characterName;
    public int age;
    public float height;
    public string characterDescription;
    public AnimationClip selectionAnimation;
    public MoveSetData[] moves;
    public GameObject characterPrefab;
    public Avatar avatar;
    public bool applyRootMotion;
    public AltCostume[] alternativeCostumes;
    public int selectedCostume;
    public bool isAlt;
    public int lifePoints;
    public float currentLifePoints;
}

public class MoveSetData
{
    public BasicMoves basicMoves = new BasicMoves();
}

public class BasicMoves
{
    public BasicMoveInfo idle = new BasicMoveInfo();
}

public class BasicMoveInfo
{
    public AnimationClip clip1;
}

public class AltCostume
{
    public GameObject prefab;
}

// Its name is the move's.
public class MoveInfo : ScriptableObject
{
}

/// <summary>
/// This class is empty here, while UFE's StageOptions holds a stage's settings.
/// </summary>
public class StageOptions
{
}

public class HitBox
{
}
