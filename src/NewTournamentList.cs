/*
 * Component holding an inspector-filled list of enemy models and their names.
 */
using System.Collections.Generic;
using UnityEngine;

public class NewTournamentList : MonoBehaviour
{
    public List<NewTournamentInfo> newtournamentModels = new List<NewTournamentInfo>();
}
