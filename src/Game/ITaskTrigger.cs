namespace SydaTia.Game
{
	/// <summary>
	/// The condition of one task row, made by TaskFactory from the row's task type.
	/// </summary>
	public interface ITaskTrigger
	{
		// True once the save data meets the goal.
		bool bFinish();
		// id is the task row's id, args its goal text.
		void SetParam(int id, params object[] args);
		// Pays the row's reward.
		void TaskReward();
	}
}
