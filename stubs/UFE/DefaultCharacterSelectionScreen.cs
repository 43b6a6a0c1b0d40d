// Stand-in for UFE's character selection screen: the hovered fighter's preview model, built when
// the screen is shown, replaced on each hover and removed when the screen goes, and a player's pick.
using UnityEngine;

public class DefaultCharacterSelectionScreen : MonoBehaviour
{
    public Vector3 positionPlayer1;
    public GameObject gameObjectPlayer1;

    void Awake()
    {
        SetHoverIndex(1, 0);
    }

    void OnDisable()
    {
        Destroy(gameObjectPlayer1);
    }

    public void SetHoverIndex(int player, int characterIndex)
    {
        Destroy(gameObjectPlayer1);
        gameObjectPlayer1 = Instantiate(UFE.config.characters[characterIndex].characterPrefab);
        gameObjectPlayer1.transform.position = positionPlayer1;
    }

    public void TrySelectCharacter(int characterIndex, int player)
    {
        CharacterInfo character = UFE.config.characters[characterIndex];
        if (player == 1)
        {
            UFE.SetPlayer1(character);
        }
        else
        {
            UFE.SetPlayer2(character);
        }
        print("UFE: player " + player + " picks " + character.characterName);
    }
}
