/*
 * Global static hub for the client. It holds scene objects, cameras, managers, timing values,
 * login and server strings, Database and PlayerParams. It forwards task and message calls to
 * taskScheduler, builds scrollable UI list hierarchies, and picks a patch server URL from the
 * version type. taskScheduler and gameMainObject are dereferenced with no null check, so both must
 * be assigned before any wrapper or property is used. PlayerParams starts null until something
 * sets it, while Database is created when the class is initialized.
 */
using System;
using UnityEngine;
using TELRELIN.Tasks.Base;
using TELRELIN.Data;

  public static class GData
  {
    /// <summary>
    /// m_VersionType on gameMainObject holds one of these values, and HttpServerURL branches on it.
    /// </summary>
    public enum VERSIONTYPE : byte
    {
      FY = 1,							//开发版
      TW_TEST = 2,						//台版测试版
      TW = 3,							//台版正式版
      JP_TEST = 4,						//日服测试版
      JP = 5,						//日服正式版
      TW2 = 6,                            //台湾苹果
      CN = 7,							//国服
    }
    public enum NETWORK_SERVERTYPE : uint
    {
      LOGIN_SERVER = 0,					//登录服务器(connection表 id = LOGIN_SERVER + 服务器序号)
    }
    public enum Demon_Blacksmarket_Item_Type : byte
    {
      CHEAP = 1,						//便宜
      NORMAL = 2,						//普通
      EXPENSIVE = 3,					//昂贵
    }
    public static UIPanel m_MainPanel;
    public static Camera m_MainGUICamera;
    public static Camera m_MainEffCamera;
    public static ushort mapServerPort;
    public static float gameMainDeltaTime;//游戏主循环间隔时间
    public static float gameMainTotalTime;//游戏主循环间隔时间（累计）
    public static float gameMainUpdateTime;//游戏主循环间隔时间（速率250MS，即1秒4次）
    public static float gameMainOverAllTime;//游戏主循环间隔时间（总和）
    public static float gameMainStartTime;//游戏主任务开始时间


    public static TELRELIN.Tasks.TaskScheduler taskScheduler;
    public static GameMainObject gameMainObject;		//游戏主对象
    public static DataLoadManager dataLoadManager;		//数据加载管理器
    public static SoundManager SoundManager;			//声音管理器
    public static PatcherMainObject m_PatcherMainObject;
    public static GameObject g_ConfirmWnd;		//断线确认窗口
    public static GameObject g_Tooltip;		        //事件提示信息窗口
    public static bool g_ShopTooltip;		        //商店事件提示信息窗口
    public static string debugMsg = string.Empty;		//调试日志
    public static string webAccount = string.Empty;		//玩家账号
    public static string webSetID = string.Empty;		//服务器序列
    public static string webTime = string.Empty;		//服务器时间
    public static string webTicket = string.Empty;		//服务器票据
    public static string gameIP = string.Empty;		//服务器IP
    public static string mapServerIP = string.Empty;		//服务器IP
    public static string Player1758AccountID = string.Empty;
    public static string m_lLoginID = string.Empty;
    public static string g_NotifyToken = string.Empty;
    public static TELRELIN.Network.Protocols.GameClient.GameServer.SVR_DEFINE.NotifyTokenPlatformType g_NotifyTokenType;    //token 类型
    /// <summary>
    /// Created once by the property initializer, so Database is never null unless it is reassigned
    /// to null.
    /// </summary>
    public static Database Database
    {
      get;
      set;
    } = new Database();			//数据库
    public static PlayerParams PlayerParams
    {
      get;
      set;
    }		//玩家属性集合（保存了玩家信息）

    #region MessageScheduler
    /// <summary>
    /// Each method in this region forwards unchanged to taskScheduler. The PostMessage overloads
    /// return the scheduler's result object, and the SendMessage overloads return nothing.
    /// </summary>
    public static uint AddTask(Task task)
    {
      return taskScheduler.AddTask(task);
    }
    public static void ReleaseTask(TaskType taskType)
    {
      taskScheduler.ReleaseTask(taskType);
    }
    public static void ReleaseTask(Task task)
    {
      taskScheduler.ReleaseTask(task);
    }
    public static void ReleaseTask(uint taskId)
    {
      taskScheduler.ReleaseTask(taskId);
    }
    public static void ReleaseAllTask()
    {
      taskScheduler.ReleaseAllTask();
    }
    public static void SendMessage(TaskType targetTaskType, int messageID, object param)
    {
      taskScheduler.SendMessage(targetTaskType, messageID, param);
    }
    public static void SendMessage(uint targetTaskId, int messageID, object param)
    {
      taskScheduler.SendMessage(targetTaskId, messageID, param);
    }
    public static object PostMessage(TaskType targetTaskType, int messageID, object param)
    {
      return taskScheduler.PostMessage(targetTaskType, messageID, param);
    }
    public static object PostMessage(uint targetTaskId, int messageID, object param)
    {
      return taskScheduler.PostMessage(targetTaskId, messageID, param);
    }
    public static object PostMessage(Message msg)
    {
      return taskScheduler.PostMessage(msg);
    }
    public static bool TryGetTask(TaskType taskType)
    {
      return taskScheduler.TryGetTask(taskType);
    }
    public static Task GetTask(TaskType taskType)
    {
      return taskScheduler.GetTask(taskType);
    }
    /// <summary>
    /// Shortcut that posts a message to the task registered as TaskType.FieldTask.
    /// </summary>
    public static void PostMessageForFieldTask(int messageID, object param)
    {
      taskScheduler.PostMessage(TaskType.FieldTask, messageID, param);
    }
    public static void SendMessageForFieldTask(int messageID, object param)
    {
      taskScheduler.PostMessage(TaskType.FieldTask, messageID, param);
    }
    #endregion
    #region List
    /// <summary>
    /// Builds a three-level hierarchy: "List" under parentObj at objVector, then a soft-clipped
    /// UIPanel with a UIDraggablePanel, then a UIGrid. It returns the grid object, and callers add
    /// cells under it. Horizontal arrangement gets softness and drag scale on the y axis only; any
    /// other arrangement gets them on the x axis only.
    /// </summary>
    public static GameObject CreateListObject(
      GameObject parentObj, Vector3 objVector, Vector4 clipRange, UIGrid.Arrangement arrangement, int nMaxPerLine)
    {
      //控件软边
      Vector2 aVector;
      Vector3 objScale;
      if (arrangement == UIGrid.Arrangement.Horizontal)
      {
        aVector = new Vector2(0f, 10f);
        objScale = new Vector3(0f, 1f, 0f);
      }
      else
      {
        aVector = new Vector2(10f, 0f);
        objScale = new Vector3(1f, 0f, 0f);
      }
      GameObject listObj = new GameObject();
      listObj.name = "List";
      listObj.transform.parent = parentObj.transform;
      listObj.transform.localPosition = objVector;
      GameObject UIDraggablePanelObj = new GameObject();
      UIDraggablePanelObj.name = "UIDraggablePanel";
      UIDraggablePanelObj.transform.parent = listObj.transform;
      UIDraggablePanelObj.transform.localPosition = Vector3.zero;
      UIPanel UIDraggablePanelPanelCmponent = UIDraggablePanelObj.AddComponent<UIPanel>();
      UIDraggablePanelPanelCmponent.clipping = UIDrawCall.Clipping.SoftClip;

      UIDraggablePanelPanelCmponent.clipRange = clipRange;
      UIDraggablePanelPanelCmponent.clipSoftness = aVector;
      UIDraggablePanel tableObjDraggablePanelComponent = UIDraggablePanelObj.AddComponent<UIDraggablePanel>();
      tableObjDraggablePanelComponent.scale = objScale;
      GameObject gridObj = new GameObject();
      gridObj.name = "UIGrid";
      gridObj.transform.parent = UIDraggablePanelObj.transform;
      UIGrid gridComponent = gridObj.AddComponent<UIGrid>();
      gridComponent.arrangement = arrangement;
      gridComponent.maxPerLine = nMaxPerLine;
      return gridObj;
    }
    //设置LIST单元GRID大小
    public static void SetListCellSize(UIGrid grid, Vector2 cellSize)
    {
      // The grid is moved to (-cellWidth, half the clip height, -1). For example, 100x50 cells
      // with a clip height of 400 give (-100, 200, -1). The grid's parent must carry a UIPanel, as
      // CreateListObject sets up.
      grid.cellWidth = cellSize.x;
      grid.cellHeight = cellSize.y;
      grid.transform.localPosition = new Vector3
      (
        -cellSize.x, grid.transform.parent.GetComponent<UIPanel>().clipRange.w / 2, -1
      );
    }
    public static void DestroyList(UIGrid grid)
    {
      // Two levels up from the grid is the "List" object, so the whole hierarchy from
      // CreateListObject is destroyed.
      UnityEngine.Object.Destroy(grid.transform.parent.parent.gameObject);
    }
    #endregion
    #region Patcher

    #region Pay --Tw(Right after localpatch)
    public static bool g_bIsUsingLocalOrPatch
    {
      get { return gameMainObject.m_bIsUsingLocalOrPatch; }
    }
    #endregion

    #endregion

    public static int g_DefaultServerIndex
    {
      get { return gameMainObject.m_DefaultServerIndex; }
    }

    /// <summary>
    /// Returns an empty string when local or patch data is in use. Otherwise each version type maps
    /// to a fixed patch URL, with TW, TW2 and CN sharing one. FY_TEST does not exist; JP_TEST and
    /// any unlisted value fall through to the empty string.
    /// </summary>
    public static string HttpServerURL
    {
        get {
          if (GData.g_bIsUsingLocalOrPatch) {
            return string.Empty;
          }
          else
          {
            if (gameMainObject.m_VersionType == GData.VERSIONTYPE.FY)
            {
              return "http://192.168.0.67/ooms_patch/Android/";
            }
            else if (gameMainObject.m_VersionType == GData.VERSIONTYPE.TW_TEST)
            {
              return "http://203.0.113.10/ooms_patch/Android/";
            }
            else if (gameMainObject.m_VersionType == GData.VERSIONTYPE.TW)
            {
              return "http://203.0.113.11/ooms_patch/Android/";
            }
            else if (gameMainObject.m_VersionType == GData.VERSIONTYPE.TW2)
            {
                return "http://203.0.113.11/ooms_patch/Android/";
            }
            else if (gameMainObject.m_VersionType == GData.VERSIONTYPE.CN)
            {
                return "http://203.0.113.11/ooms_patch/Android/";
            }
            else if (gameMainObject.m_VersionType == GData.VERSIONTYPE.JP)
            {
              return "http://203.0.113.12/dorvovex_patch/Android/";
            }
          }
          return string.Empty;
        }
    }
  }
