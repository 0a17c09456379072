// Stand-in for StrangeIoC's dispatcher and pool extensions: src/ imports these namespaces but uses none of their types, so they are declared empty.
namespace strange.extensions.dispatcher.api { }
namespace strange.extensions.dispatcher.eventdispatcher.api { }
namespace strange.extensions.pool.api { }
