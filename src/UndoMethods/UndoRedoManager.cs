using System.Collections.Generic;

namespace UndoMethods
{
	/// <summary>
	/// Keeps the undo and redo stacks. A Push while undoing goes to the redo stack, a Push while redoing
	/// goes to the undo stack, any other Push goes to the undo stack and drops the redo stack.
	/// Pushes inside an open UndoTransaction are collected into it and stacked as one record when it ends.
	/// </summary>
	public class UndoRedoManager
	{
		private static UndoRedoManager _instance;

		private List<IUndoRedoRecord> _undoStack = new List<IUndoRedoRecord>();
		private List<IUndoRedoRecord> _redoStack = new List<IUndoRedoRecord>();

		private UndoTransaction _curTransaction;
		private bool _undoGoingOn;
		private bool _redoGoingOn;

		private UndoRedoManager() {}

		public static UndoRedoManager Instance()
		{
			if (_instance == null)
			{
				_instance = new UndoRedoManager();
			}
			return _instance;
		}

		public bool HasUndoOperations
		{
			get { return _undoStack.Count > 0; }
		}

		public bool HasRedoOperations
		{
			get { return _redoStack.Count > 0; }
		}

		public void Push<T>(UndoRedoOperation<T> undoOperation, T undoData, string description = "")
		{
			IUndoRedoRecord record = new UndoRedoRecord<T>(undoOperation, undoData, description);
			if (_curTransaction != null)
			{
				_curTransaction.AddUndoRedoOperation(record);
			}
			else
			{
				PushRecord(record);
			}
		}

		/// <summary>
		/// Only the outermost transaction collects; nested ones add to it.
		/// </summary>
		public void StartTransaction(UndoTransaction transaction)
		{
			if (_curTransaction == null)
			{
				_curTransaction = transaction;
			}
		}

		public void EndTransaction(UndoTransaction transaction)
		{
			if (_curTransaction != transaction)
			{
				return;
			}
			_curTransaction = null;
			if (transaction.OperationsCount > 0)
			{
				PushRecord(transaction);
			}
		}

		public void Undo()
		{
			if (!HasUndoOperations)
			{
				return;
			}
			IUndoRedoRecord record = _undoStack.Pop();
			_undoGoingOn = true;
			try
			{
				// The inverse operations pushed while this runs land together on the redo stack.
				using (new UndoTransaction(record.Name))
				{
					record.Execute();
				}
			}
			finally
			{
				_undoGoingOn = false;
			}
		}

		public void Redo()
		{
			if (!HasRedoOperations)
			{
				return;
			}
			IUndoRedoRecord record = _redoStack.Pop();
			_redoGoingOn = true;
			try
			{
				using (new UndoTransaction(record.Name))
				{
					record.Execute();
				}
			}
			finally
			{
				_redoGoingOn = false;
			}
		}

		public void Clear()
		{
			_undoStack.Clear();
			_redoStack.Clear();
			_curTransaction = null;
		}

		private void PushRecord(IUndoRedoRecord record)
		{
			if (_undoGoingOn)
			{
				_redoStack.Push(record);
			}
			else if (_redoGoingOn)
			{
				_undoStack.Push(record);
			}
			else
			{
				_undoStack.Push(record);
				_redoStack.Clear();
			}
		}
	}
}
