public static class DataFinder {
    /// <summary>
    /// The loaded save data as one of its interfaces.
    /// </summary>
    public static T Cached<T>() {
        return (T)(object)SaveManager.finder.cached.data;
    }
}
