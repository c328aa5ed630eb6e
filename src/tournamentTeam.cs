/// <summary>
/// A team in a clash tournament round, stored by ClashGameStorage.
/// </summary>
[System.Serializable]
public class tournamentTeam {
}
