/*
 * Holds a panel whose Init and Clear only defer to UIBase and whose Apply does nothing.
 */
using UnityEngine;

public class VersusHistoryRecordPlayerInfoUI : UIBase {
    public VersusHistoryRecordPlayerInfoUI() { }

    public override void Init() {
        base.Init();
    }

    public override void Clear() {
        base.Clear();
    }

    public void Apply() {
    }
}
