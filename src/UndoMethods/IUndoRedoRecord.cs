namespace UndoMethods
{
	/// <summary>
	/// One entry of the undo or redo stack: a single operation or a whole transaction.
	/// </summary>
	public interface IUndoRedoRecord
	{
		string Name { get; }

		void Execute();
	}
}
