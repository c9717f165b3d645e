using UnityEngine;
using Ixberex;

namespace SydaTia
{
	namespace Game
	{
		public class InputModule : AbstractModule
		{	
			private IInputter KeyboardInputter;
			private KeyCodeTracker KeyCodeTracker; 
 
			public InputModule()
			{		
			}
	
			public override void OnComLateUpdate (float dt)
			{		
				KeyboardInputter.LateUpdate();
				KeyCodeTracker.LateUpdate();
			}
	

			protected override void OnComAwake ()
			{
				KeyCodeTracker = new KeyCodeTracker();
				KeyCodeTracker.SetDefaultProcessListener(ShowBackKeydownTips);

				KeyboardInputter = new KeyboardInputter();

				#if UNITY_EDITOR || UNITY_OPENGL || !((UNITY_WEBGL || UNITY_IPHONE || UNITY_ANDROID) && !UNITY_EDITOR)

				// 添加工具快捷[F1~F4]

				// [F1] 增加金钱
				KeyboardInputter.RegisterKeyCodeMonitor(KeyCode.F1, null, OnClickF1, null);

				// [F2] 切换2.5倍速
				KeyboardInputter.RegisterKeyCodeMonitor(KeyCode.F2, null, OnClickF2, null);
		
				// [F3] 显示广告不可用提示
				KeyboardInputter.RegisterKeyCodeMonitor(KeyCode.F3, null, OnClickF3, null);
		
				// [F4] 添加厨师
				KeyboardInputter.RegisterKeyCodeMonitor(KeyCode.F4, null, OnClickF4, null);
				#endif
			}


		    private void ShowBackKeydownTips()
		    {
		        TSingleton<FloatMessage>.S.ShowMsg(TDLanguageTable.Get("Press Again to Quit"));
		    }

			private void OnClickF1()
			{
		        DataClassHandler<PlayerInfo>.data.AddGoldCount(new BigInteger("1000000000000000000000000000000000"), true, true);
		    }

		    private void OnClickF2()
			{
		        if (Time.timeScale == 2.5f)
		        {
		            Time.timeScale = 1f;
		        }
		        else
		        {
		            Time.timeScale = 2.5f;
		        }
		    }

			private void OnClickF3()
			{
		        TSingleton<FloatMessage>.S.ShowMsg("AD is not available");
		    }

			private void OnClickF4()
			{
		        DataClassHandler<PlayerInfo>.data.m_ChefInfo.AddChefInfo(1);
		        DataClassHandler<PlayerInfo>.data.m_ChefInfo.AddChefInfo(6);
		        DataClassHandler<PlayerInfo>.data.m_ChefInfo.AddChefInfo(11);
		        DataClassHandler<PlayerInfo>.data.m_ChefInfo.AddChefInfo(16);
		        DataClassHandler<PlayerInfo>.data.m_ChefInfo.AddChefInfo(21);
		    }
		

			private void OnSceneLoadResult(string sceneName, bool result)
			{
				Log.i("SceneLoad:" + sceneName + " " + result);
			}

		}
	}
}
