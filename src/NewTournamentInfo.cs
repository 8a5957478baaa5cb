/*
 * Pairs an enemy's model object with its name, for lists filled in the inspector.
 */
using UnityEngine;

[System.Serializable]
public class NewTournamentInfo
{
    public GameObject enemyModel;
    public string enemyName;
}
