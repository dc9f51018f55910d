/*
 * Item state: its metadata and birthtime; overwritable is false unless a subclass overrides it.
 */
using System;

public class FieldItemStatus {
    public FieldItemMetadata metadata;
    public DateTime birthtime;

    public virtual bool overwritable {
        get { return false; }
    }
}
