/*
 * Logs, roughly once per second, how many events wait in the queues of the services fetched by ids
 * 2 and 1, labelled game and gate. Start must run before Update dereferences them. The counter
 * resets to zero, dropping any overshoot.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class EventQueReport : GameServiceObject
{
    private BaseService m_gameSvc;

    private BaseService m_gateSvc;

    private float m_time;

    public override void Start()
    {
        m_gameSvc = ServiceManager.GetService(2);
        m_gateSvc = ServiceManager.GetService(1);
    }

    public override void Update()
    {
        m_time += deltaTime;

        if (m_time > 1)
        {
            Shell.LogWarning_Debug(LogType.Log_GameProc, 0, "GameService Queue Count : " + m_gameSvc.m_evloop.queEvent.Count);
            Shell.LogWarning_Debug(LogType.Log_GameProc, 0, "GateService Queue Count : " + m_gateSvc.m_evloop.queEvent.Count);

            m_time = 0;
        }
    }
}
