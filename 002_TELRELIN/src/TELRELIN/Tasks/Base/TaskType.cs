/*
 * Serializable kinds of task; values run from 0 for Broadcast through 15 for ExampleTask, in
 * declaration order.
 */
using System;

namespace TELRELIN.Tasks.Base
{
    [Serializable]
    public enum TaskType
    {
        Broadcast, 
        BackgroundTask,
        CharacterTask,
        NetworkTask,
        FieldTask,
        BattleTask,
        PlayerTask,
        FadeTask,
        SyntheticTask,
        DummyFieldTask,
        EffectTask,
        DummyTitleTask,
        ATBBattleTask,
        TitleTask,
        MainTask,
        ExampleTask
    }
}
