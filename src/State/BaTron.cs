/*
 * Shared delegate types for game callbacks such as map loading, player position and velocity, star
 * counts and the win and game-over panels, plus banner enums and a death interface.
 */
using UnityEngine;

public delegate void SetActiveGO(bool value);
public delegate void ResetLevel();
public delegate void ChangePosPlayer(Transform trans);
public delegate void GetTransform(Transform player);
public delegate void LoadMap(int indexLevel);

public delegate GameObject DeleGetGo();
public delegate void DeleSetVeloPlayer(Vector2 valueVelo);

public delegate void DeleHoiSinh();

public delegate void ShowGameOverPanel();
public delegate void ShowPanelWin();

public enum StatusBanner
{
    HIDE, SHOW
}
public enum TypeBanner
{
    TOP, BOTTOM
}

public interface IDead
{
    void Deaded();
}

public delegate void DeleAddStar(int value);
public delegate void DeleAddStarInStore(int value);
public delegate void LevelTitle();
public delegate void GetVec(Vector3 vec);

namespace State
{
    /// <summary>
    /// Character states, kept in the State namespace unlike the global types above.
    /// </summary>
    public enum CharacterState
    {
        WALL, JUMP, DEAD
    }
}
