/*
 * Runs the service's main loop on its own thread. Each pass updates every module, then handles
 * queued events until the frame budget runs out. The next budget and deltaTime are derived from
 * how long the pass took. Any pending time correction is added to deltaTime once.
 */
using DotNetty.Transport.Channels;
using DotNetty.Transport.Channels.Groups;
using System;
using System.Threading;

public class NewGameService : BaseService {

	public float deltaTime = 0;
	public Int64 remedyDeltTimeMs = 0;    //补偿时间戳
	

	protected override void Awake() {
        base.Awake();
    }

    protected override void Start() {
        base.Start();

	}

    public override void RunUpdateLoop() {
        int miniFrameMs = 20;
        BaseEvent ev = null;
        System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
        int updateTime = 0;
        while (true) {
            sw.Restart();
            //update all modules
            m_updloop.Update();
            //update finish, handle event every 20ms
            while (true) {
                    // The inner loop can only leave here or on the exit event, so updateTime is
                    // never below the budget.
                    if (sw.ElapsedMilliseconds >= miniFrameMs) break;
                ev = m_evloop.GetEvent();
                    if (ev == null) {
                        Thread.Sleep(1);
                } else if (ev.id == 0) {
                    Shell.LogErrorOnConsole("ev.id == 0, 线程正常退出");
                    return;
                } else {
                    m_evloop.SendEvent(ev);
                }
            }
            updateTime = (int)sw.ElapsedMilliseconds;

            // A pass slightly over budget shortens the next one: budget 20 and a 23 ms pass give a
            // next budget of 17.
            if (updateTime >= miniFrameMs && updateTime <= (miniFrameMs + 20)) {
                miniFrameMs = miniFrameMs - updateTime + 20;
            }
            else if (updateTime > (miniFrameMs + 20)) {
                // A pass more than 20 ms over budget resets the budget to 20, and deltaTime is
                // computed from the old budget, not the real elapsed time.
                updateTime = miniFrameMs;
                miniFrameMs = 20;
            }

            if (remedyDeltTimeMs > 0) {
                deltaTime = (updateTime + remedyDeltTimeMs) / 1000f;
                remedyDeltTimeMs = 0;
            }
            else if (remedyDeltTimeMs < 0) {
                // A negative correction can bring deltaTime down to 0 but no lower: 20 ms with a
                // -50 correction gives 0.
                Int64 temp = updateTime + remedyDeltTimeMs;
                deltaTime = (float)(temp < 0 ? (temp = 0) : temp / 1000f);

                remedyDeltTimeMs = 0;
            }
            else {
                deltaTime = (float)(updateTime / 1000f);
            }
        }
    }
}
