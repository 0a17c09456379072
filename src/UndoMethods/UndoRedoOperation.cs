namespace UndoMethods
{
	/// <summary>
	/// The inverse of a change: called with the data saved before the change.
	/// </summary>
	public delegate void UndoRedoOperation<T>(T undoData);
}
