/*
 * Dispatches command objects to delegates registered per HotFixCommandType. VTriggerCommand calls
 * the listeners at once. VQueueCommand defers the command into one of two lists, selected by
 * m_nActiveQueue. VTick flips the active index, drains the previously active list within a time
 * budget, and moves anything left over into the newly active list for a later tick. Commands
 * queued by listeners while a tick runs therefore wait for the next tick instead of extending the
 * current one.
 */
using  System.Collections.Generic;

namespace HotFix
{
	public class HotFixCommandManager : HotFixSingleton<HotFixCommandManager>
	{ 
		/// <summary>
		/// Fills both queue slots with empty lists. VTick relies on this, so its null branches are
		/// not taken.
		/// </summary>
		public HotFixCommandManager()
		{
			m_nActiveQueue = 0;
			for( int i = 0 ; i < COMMANDMANAGER_NUM_QUEUES ; ++i )
			{
				m_lQueues[i] = new List<HotFixBaseCommandData>();
			}
		}

		
		//增加命令监听者
		public bool VAddListener( HotFixCommandListenerDeleagate commandDelegate, HotFixCommandType type )
		{
			// The first registration for a type creates its list. The key is never removed, even
			// when the last listener is removed later, so queueing that type still succeeds.
			if ( !m_lCommandListeners.ContainsKey(type))
			{
				m_lCommandListeners.Add( type, new List<HotFixCommandListenerDeleagate>() );
			}

			IList<HotFixCommandListenerDeleagate> lCmdListenList = m_lCommandListeners[type];

			// Delegates compare by target and method, so registering the same handler twice
			// returns false and the handler is called only once per command.
			for ( int i = 0 ; i < lCmdListenList.Count ; ++ i )
			{
				if ( commandDelegate == lCmdListenList[i])
				{
					return  false;
				}
			}

			lCmdListenList.Add( commandDelegate );

			return true;
		}
		
		//移除命令监听者
		public bool VRemoveListener( HotFixCommandListenerDeleagate commandDelegate, HotFixCommandType type )
		{
			bool bRet  = false;

			if ( !m_lCommandListeners.ContainsKey( type ))
			{
				return false;
			}

			IList<HotFixCommandListenerDeleagate> lCmdListenerList = m_lCommandListeners[type];

			if ( null != lCmdListenerList )
			{
				for ( int i = 0 ; i < lCmdListenerList.Count ; ++i )
				{
					if ( commandDelegate == lCmdListenerList[i])
					{
						// Removes the first delegate equal to the one passed in, which is the one
						// at index i, then stops.
						lCmdListenerList.Remove( lCmdListenerList[i]);
						bRet = true;
						break;
					}
				}
			}
			
			return bRet;

		}
		
		//命令触发
		public bool VTriggerCommand( HotFixBaseCommandData pCommand )
		{
			bool bRet = false ;

			List<HotFixCommandListenerDeleagate> lListeners = null;
			if( m_lCommandListeners.TryGetValue( pCommand.VGetCommandType(), out lListeners ) )
			{
				if ( null != lListeners && lListeners.Count > 0 )
				{
					for ( int j = 0 ; j < lListeners.Count ; ++j ) 
					{
						HotFixCommandListenerDeleagate pDelegates = lListeners[j];
						if ( pCommand != null  )
						{
							pDelegates( pCommand );
							// The result is true when at least one listener was invoked, and false
							// when the type has no listeners or an empty list.
							bRet = true;
						}
					}
				}
			}

			return bRet;

		}
		
		//放入命令队列
		public bool VQueueCommand( HotFixBaseCommandData pCommand )
		{


			if ( m_nActiveQueue >= 0  && m_nActiveQueue <COMMANDMANAGER_NUM_QUEUES  )
			{
				if ( null == pCommand )
				{
					return false;
				}
				List<HotFixCommandListenerDeleagate> lCommandListener = null ;
				// A command whose type has never had a listener registered is dropped without
				// being queued.
				if( m_lCommandListeners.TryGetValue( pCommand.VGetCommandType(), out lCommandListener ) )
				{
					m_lQueues[m_nActiveQueue].Add( pCommand );
                }
			}
					
			return false;
		}
		
		//丢弃命令
		public bool VAbortCommand( HotFixCommandType type, bool allOfType )
		{
			bool bRet= false ;

            // Searches only the active queue, which holds the commands waiting for the next VTick,
            // and only for types that have a listener entry.
            if (m_nActiveQueue >= 0 && m_nActiveQueue < COMMANDMANAGER_NUM_QUEUES)
            {
                List<HotFixCommandListenerDeleagate> tempList = null;
                m_lCommandListeners.TryGetValue(type, out tempList);

                if (tempList != null)
                {
                    List<HotFixBaseCommandData> lTempQueues = m_lQueues[m_nActiveQueue];

                    for (int i = 0; i < lTempQueues.Count; i++)
                    {
                        if (lTempQueues[i].VGetCommandType() == type)
                        {
                            lTempQueues.RemoveAt(i);
                            bRet = true;
                            if (!allOfType)
                            {
                                break;
                            }
                            // Steps back because RemoveAt shifted the next element into slot i.
                            // For example, [A,B,A] with allOfType true: remove index 0 to get
                            // [B,A], recheck index 0 (B), then remove index 1, leaving [B].
                            i--;
                        }
                    }
                }
            }

            return bRet;
		}
		
		//命令处理器
		public bool VTick( int _nMaxMillis )
		{	
			int nCurrentMillis = MyTools.TickCount();
			// kINFINITE turns off the time limit. Otherwise, for example, now 1000 with a budget
			// of 5 gives an end tick of 1005.
			int nEndTickCount = _nMaxMillis == kINFINITE ? kINFINITE : nCurrentMillis + _nMaxMillis ;
			
			int nProcessingQueue = m_nActiveQueue;
			
			// With two queues the index alternates 0, 1, 0, and so on. The list just left is the
			// one processed now.
			m_nActiveQueue = ( m_nActiveQueue + 1 ) % COMMANDMANAGER_NUM_QUEUES ;
			
			if ( null != m_lQueues[m_nActiveQueue] )
			{
				// The newly active list was emptied by the previous tick, either processed or
				// moved out, so this clear normally finds it empty.
				m_lQueues[m_nActiveQueue].Clear();
			}
			
			if ( null != m_lQueues[nProcessingQueue] )
			{
				while ( m_lQueues[nProcessingQueue].Count > 0 )
				{
					HotFixBaseCommandData pCommand = m_lQueues[nProcessingQueue][0]; //抛出处理的命令
					m_lQueues[nProcessingQueue].RemoveAt( 0 );//移除已经处理的命令
					
					HotFixCommandType type = pCommand.VGetCommandType();

                    // The indexer does not fail here, because VQueueCommand only queues types
                    // whose key exists and keys are never removed.
                    IList<HotFixCommandListenerDeleagate> lListeners = m_lCommandListeners[type];
                    if (lListeners != null)
                    {
                        for (int j = 0; j < lListeners.Count; j++)
                        {
                            lListeners[j](pCommand);
                        }
                    }

					nCurrentMillis = MyTools.TickCount();
                    // The deadline is checked after each command, so at least one command runs per
                    // tick even with a budget of 0.
                    if (_nMaxMillis != kINFINITE && nCurrentMillis >= nEndTickCount)
                    {
						break;
					}
				}
				
				//处理一帧时间溢
				bool bListEmpty = m_lQueues[nProcessingQueue].Count == 0 ;
				if ( false == bListEmpty )
				{
					// Leftovers are appended after any commands that listeners queued during this
					// tick, and they keep their own relative order.
					while ( m_lQueues[nProcessingQueue].Count > 0 ) 
					{
						HotFixBaseCommandData pCommand = m_lQueues[nProcessingQueue][0];
						m_lQueues[nProcessingQueue].RemoveAt( 0 );
						m_lQueues[m_nActiveQueue].Add( pCommand );
					}
				}
				
				// True means the processed list was fully drained within the budget.
				return bListEmpty;
			}
		
			return false; //次数一帧没执行
		}
		/// <summary>
		/// Sentinel budget value meaning no time limit; int.MaxValue is never a real deadline in
		/// VTick.
		/// </summary>
		protected const int kINFINITE =  int.MaxValue;
		protected const int COMMANDMANAGER_NUM_QUEUES = 2 ;
		/// <summary>
		/// Index of the list that VQueueCommand and VAbortCommand work on; VTick flips it each
		/// call.
		/// </summary>
		protected  int m_nActiveQueue ;
		
		protected Dictionary< HotFixCommandType ,List <HotFixCommandListenerDeleagate>>  m_lCommandListeners  = new  Dictionary<HotFixCommandType, List<HotFixCommandListenerDeleagate>>();
		
		protected List<HotFixBaseCommandData>[] m_lQueues = new List<HotFixBaseCommandData>[COMMANDMANAGER_NUM_QUEUES];//命令链

	};
	
}
