/*
 * One report line; the constructor sets num to 1 and total to value, which callers may overwrite.
 */
using UnityEngine;

public class ReportEntry {
    public EntryType type;
    public INamed subject;
    public int num;
    public int value;
    public int total;
    public ReportEntry(EntryType type, INamed subject, int value){
        this.type = type;
        this.subject = subject;
        this.value = value;
        this.num = 1;
        this.total = value;
    }
}
