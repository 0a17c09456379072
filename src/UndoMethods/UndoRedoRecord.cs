/*
 * Holds undoable actions: UndoRedoRecord pairs a callback with its saved data, and UndoTransaction
 * groups records. A transaction registers itself with UndoRedoManager when constructed and ends
 * when disposed, so it fits a using block.
 */
using System;
using UndoMethods;

namespace UndoMethods
{
	public static class ListStackExtensions
	{
		public static void Push(this System.Collections.Generic.List<IUndoRedoRecord> list, IUndoRedoRecord item)
		{
			// Index 0 is the top of the stack, so Pop returns the item pushed most recently.
			list.Insert(0, item);
		}

		public static IUndoRedoRecord Pop(this System.Collections.Generic.List<IUndoRedoRecord> list)
		{
			// An empty list throws ArgumentOutOfRangeException here.
			IUndoRedoRecord item = list[0];
			list.RemoveAt(0);

			return item;
		}
	}

	public class UndoRedoRecord<T> : IUndoRedoRecord
	{
		private UndoRedoOperation<T>	_operation; 
		private T 						_undoData;
		private string 					_description;


		public UndoRedoRecord() {}

		public UndoRedoRecord(UndoRedoOperation<T> operation, T undoData, string description = "")
		{
			SetInfo(operation, undoData, description);
		}

		public void SetInfo(UndoRedoOperation<T> operation, T undoData, string description = "")
		{
			_operation = operation;
			_undoData = undoData;
			_description = description;
		}

		public void Execute()
		{
			// If the record came from the parameterless constructor and SetInfo was never called,
			// the delegate is null and this throws.
			_operation(_undoData);
		}

		public string Name
		{
			get { return _description; }
		}
	}
	public class UndoTransaction : IDisposable, IUndoRedoRecord
	{
		private string      _name;

		private System.Collections.Generic.List<IUndoRedoRecord> _undoRedoOperations = new System.Collections.Generic.List<IUndoRedoRecord>();

		public UndoTransaction(string name = "")
		{
			_name = name;

			UndoRedoManager.Instance().StartTransaction(this);
		}

		public string Name
		{
			get { return _name; }
		}

		public void Dispose()
		{
			UndoRedoManager.Instance().EndTransaction(this);
		}

		public void AddUndoRedoOperation(IUndoRedoRecord operation)
		{
			// Adding at the front makes Execute run operations in reverse order: adding A and then
			// B runs B, then A.
			_undoRedoOperations.Insert(0, operation);
		}

		public int OperationsCount
		{
			get { return _undoRedoOperations.Count; }
		}

		public void Execute()
		{
			_undoRedoOperations.ForEach(a => a.Execute());
		}
	}
}
