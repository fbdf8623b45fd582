/*
 * Behavior Designer action that sends the owner's behavior tree an evt_ChangeState event carrying
 * m_TargetState, then succeeds.
 */
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("Syderex")]
public class ChangeState : Action
{
    public string m_TargetState;

    public override void OnStart()
    {
    }

    public override TaskStatus OnUpdate()
    {
        Owner.gameObject.GetComponent<BehaviorDesigner.Runtime.BehaviorTree>().SendEvent<object>("evt_ChangeState", m_TargetState);
        // Returning Success on the first update ends the task, so each run sends the event once.
        return TaskStatus.Success;
    }
}
