// Types of items the player can collect
public enum CollectableType {
        /// <summary>
        /// Collectables arrive in the game manager together with a count, currently 1 for health.
        /// </summary>
        Health
}
