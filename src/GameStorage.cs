/// <summary>
/// Type of ClashGameStorage.storage.
/// </summary>
public class GameStorage {
}
