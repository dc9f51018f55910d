using System;

public class SheepStatus : FieldItemStatus {
    /// <summary>
    /// Once its growth time has passed since birthtime (UTC).
    /// </summary>
    public bool harvestable {
        get { return DateTime.UtcNow - birthtime >= TimeSpan.FromSeconds(metadata.growthSeconds); }
    }
}
