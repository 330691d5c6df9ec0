/*
 * Builds a user-information panel out of ValteRio display objects. UserInfoButtonObject is a
 * button whose effect animation plays once and replays after a touch release. UserInfoOneObject is
 * one row made of an entry banner, a message frame and a text. UserInfoObject stacks eleven such
 * rows, 32 units apart, inside a vertically scrolling window frame that updates and draws them
 * through callbacks. The init methods link parts through their root fields, so they must run
 * before main or draw; ui_title, for one, stays null until then. The TestScene lifecycle methods
 * have empty bodies, and connect returns null.
 */
using UnityEngine;
using ValteRio.Math;

using Retval = ValteRio.Math.Retval;
using Vector3 = ValteRio.Math.Vector3;
using Vector2 = UnityEngine.Vector2;

//ユーザ情報みたいなのを記入していく


public class TestScene : ValteRioSceneManager.ValteRioSceneInterface {
	public class UserInfoButtonObject{
		public ValteRio_Object UserInfoButton = new ValteRio_Object(new ValteRio.Math.Vector3(0,0,0), new ValteRio.Math.Vector3(1,1,1), 0);
		
		public ValteRio_AnimeObject ui_base = new ValteRio_AnimeObject(new Vector3(0,0,0), new Vector3(1,1,1), 0, "menu/data/anim/userinfo2.bytes", new Color(1,1,1,1), (int)PokonyanUI_1.user_info.base0, 1);
		public ValteRio_AnimeObject ui_title;
		public ValteRio_AnimeObject ui_effect = new ValteRio_AnimeObject(new Vector3(0,0,0), new Vector3(1,1,1), 0, "menu/data/anim/userinfo2.bytes", new Color(1,1,1,1), (int)PokonyanUI_1.user_info.effect, 1);
		public bool ui_effect_flag = true;
		/// <summary>
		/// The touch area is given by six outline points, and a release inside it restarts the
		/// effect.
		/// </summary>
		public ValteRio_UnityTouchState ui_touch = new ValteRio_UnityTouchState(new Vector3(0,0,0), new Vector3(1,1,1), 0, new Vector2(50,30), -1, 
		                                                                new Vector2(16,4),
		                                                                new Vector2(88,4),
		                                                                new Vector2(100,32),
		                                                                new Vector2(88,60),
		                                                                new Vector2(16,60),
		                                                                new Vector2(4,32));

		private int type = 0;
		
		public void init(){
			// type picks the title sequence and its position; any value other than 1, 2 or 3 gets
			// the title_0 layout.
			switch(type){
				case 0:ui_title = new ValteRio_AnimeObject(new Vector3(16,24-1,0), new Vector3(1,1,1), 0, "menu/data/anim/userinfo2.bytes", new Color(1,1,1,1), (int)PokonyanUI_1.user_info.title_0, 1);break;
				case 1:ui_title = new ValteRio_AnimeObject(new Vector3(38,24-1,0), new Vector3(1,1,1), 0, "menu/data/anim/userinfo2.bytes", new Color(1,1,1,1), (int)PokonyanUI_1.user_info.title_1, 1);break;
				case 2:ui_title = new ValteRio_AnimeObject(new Vector3(24-1,16,0), new Vector3(1,1,1), 0, "menu/data/anim/userinfo2.bytes", new Color(1,1,1,1), (int)PokonyanUI_1.user_info.title_2, 1);break;
				case 3:ui_title = new ValteRio_AnimeObject(new Vector3(16+(-3),16,0), new Vector3(1,1,1), 0, "menu/data/anim/userinfo2.bytes", new Color(1,1,1,1), (int)PokonyanUI_1.user_info.title_3, 1);break;
				default:ui_title = new ValteRio_AnimeObject(new Vector3(16,24-1,0), new Vector3(1,1,1), 0, "menu/data/anim/userinfo2.bytes", new Color(1,1,1,1), (int)PokonyanUI_1.user_info.title_0, 1);break;
			}


			// Title, effect and touch area hang off ui_base, which hangs off UserInfoButton, so
			// all four share UserInfoButton's root chain.
			ui_base.root = UserInfoButton;
			ui_title.root = ui_base;
			ui_effect.root = ui_base;
			ui_touch.root = ui_base;
		}
		/// <summary>
		/// The effect runs once per trigger. While ui_effect_flag is set it advances; when it ends,
		/// the flag drops and reset rewinds it so the next run starts from the beginning. Touches
		/// are checked only while the effect is idle, so a release during playback is ignored.
		/// </summary>
		public void main(ValteRioInput input){
			ui_base.main(null);
			ui_title.main(null);
			if(ui_effect_flag)
			{
				ui_effect.main(null);
				if(ui_effect.isEnd())
				{
					ui_effect_flag = false;
					ui_effect.reset();
				}
			}
			if((!ui_effect_flag) && ui_touch.isTouchUp(input))
			{
				ui_effect_flag = true;
			}
		}
		/// <summary>
		/// Mirrors main: the effect is drawn only while it is playing.
		/// </summary>
		public void draw(){
			ui_base.draw();
			ui_title.draw();
			if(ui_effect_flag)
			{
				ui_effect.draw();
			}
		}
	};
	public class UserInfoOneObject{
		public ValteRio_Object UserInfo = new ValteRio_Object(new Vector3(0,0,0), new Vector3(1,1,1), 0);
		public ValteRio_AnimeObject ui_entry 	= new ValteRio_AnimeObject(new Vector3(0,0,0), new Vector3(1,1,1), 0, "menu/data/anim/userinfo2.bytes", new Color(1,1,1,1), (int)PokonyanUI_1.user_info.entry, 1           ,true);	//名前表示の幕
		public ValteRio_AnimeObject ui_frame 	= new ValteRio_AnimeObject(new Vector3(195,0,0), new Vector3(1,1,1), 0, "menu/data/anim/userinfo2.bytes", new Color(1,1,1,1), (int)PokonyanUI_1.user_info.frame, 1           ,true);		//右側にあるメッセージ表示枠
		public ValteRio_TextObject ui_text 		= new ValteRio_TextObject(new Vector3(115,15,0), new Vector3(1,1,1), 0, "text", new Color(1,1,1,1), new Vector2(10,10), TextAnchor.MiddleCenter);
		
		public void init(){
			// Links the text to the frame, the frame to the entry and the entry to UserInfo, whose
			// own root createObject sets beforehand.
			ui_text.root = ui_frame;
			ui_frame.root = ui_entry;
			ui_entry.root = UserInfo;

		}
		/// <summary>
		/// Only the two animations advance; the text has no per-frame update and input is not used.
		/// </summary>
		public void main(ValteRioInput input){
			ui_frame.main(null);
			ui_entry.main(null);
		}
		public void draw(){
			ui_text.draw();
			ui_frame.draw();
			ui_entry.draw();
		}
		public static UserInfoOneObject createObject(int offset, string text, ValteRio_Object root, float y){
			UserInfoOneObject res = new UserInfoOneObject();
			
			res.UserInfo.root = root;
			
			res.ui_text.text = text;
			// The width-safe size is used for both font dimensions.
			float size = ValteRio2DManager.getStringSafeSize_Width(res.ui_text.text, 10, 200);
			res.ui_text.font.Set(size, size);
			
			// offset is added to the entry's current sequence index, so each row shows its own
			// banner; offset 3 selects the sequence three after the base one.
			res.ui_entry.anim.ChangeSeq((short)(offset + res.ui_entry.anim.GetSeqIndex()) );
			
			res.UserInfo.pos.y = y;
			
			// init runs last, after root and y are set, so the whole chain ends under the shared
			// root.
			res.init();
			return res;
		}
	};
	
	//x = 195はメッセージ表示枠の幅を書いておく（ここから画面外）

	public class UserInfoObject{
		private ValteRio_Object rootObj = new ValteRio_Object(new Vector3(0,0,0), new Vector3(1,1,1), 0);

		private System.Collections.Generic.List<UserInfoOneObject> list = new System.Collections.Generic.List<UserInfoOneObject>();
		
		private ForceEidt edit;
		
		private ValteRioWindowFrame frame = new ValteRioWindowFrame();
	
		
		
		/// <summary>
		/// Adds eleven rows with offsets 0 through 10 and y positions 0, 32, and so on up to 320.
		/// length tracks the next free y and ends at 352.
		/// </summary>
		public void init(){
			float length = 0;
			//上から記入
			
			//ユーザー名
			list.Add(UserInfoOneObject.createObject(0, GlobalDatas.m_userdata.m_userName, rootObj,			length));
			length += 32;
			//UID
			list.Add(UserInfoOneObject.createObject(1, LocalSaveData.user_id.ToString(), rootObj,			length));
			length += 32;
			//コロニーレベル
			list.Add(UserInfoOneObject.createObject(2, GlobalDatas.m_userdata.m_colonyLevel.ToString(), rootObj,			length));
			length += 32;
			// Shows the remaining experience: with m_colonyNextExp 100 and m_colonyExp 40, the
			// text is "あと60EXP".
			list.Add(UserInfoOneObject.createObject(3, "あと" + (GlobalDatas.m_userdata.m_colonyNextExp - GlobalDatas.m_userdata.m_colonyExp) + "EXP", rootObj,			length));
			length += 32;
			//闘技場の称号の文字列
			list.Add(UserInfoOneObject.createObject(4, ColosseumParam.getClassName(GlobalDatas.m_userdata.m_colosseum_level), rootObj,			length));
			length += 32;
			//闘技場の称号
			list.Add(UserInfoOneObject.createObject(5, GlobalDatas.m_userdata.m_colosseum_level.ToString(), rootObj,			length));
			length += 32;
			//勝利数
			list.Add(UserInfoOneObject.createObject(6, GlobalDatas.m_userdata.m_colosseum_win.ToString() + "勝", rootObj,			length));
			length += 32;
			//ユニットの数
			list.Add(UserInfoOneObject.createObject(7, GlobalDatas.m_userdata.m_units.Count.ToString(), rootObj,			length));
			length += 32;
			//キャラの数
			list.Add(UserInfoOneObject.createObject(8, GlobalDatas.m_userdata.m_chars.Count.ToString(), rootObj,			length));
			length += 32;
			//船の数
			list.Add(UserInfoOneObject.createObject(9, GlobalDatas.m_userdata.m_ships.Count.ToString(), rootObj,			length));
			length += 32;
			//フレンドかず
			list.Add(UserInfoOneObject.createObject(10, GlobalDatas.m_userdata.m_friend_num + "/"+ GlobalDatas.m_userdata.m_friend_max, rootObj,			length));
			length += 32;


			frame.m_pos.set(200, 50, 0);
			frame.drawBackSprite = false;
			frame.drawScrollBerHeight = true;
			frame.drawScrollBerWidth = false;
			// The last argument is length plus 32, here 352 + 32 = 384.
			frame.setWindowSize(420,300, 420, length+32);
			// Rows are updated and drawn only through frame_main and frame_draw, registered here
			// as the frame's callback object; main and draw below just forward to the frame.
			frame.addObject(new ValteRioCallBackObject(frame_main, frame_draw));
		}
		
		private int frame_main(ValteRioInput input){
			for(int i=0; i<list.Count; ++i){
				list[i].main(input);
			}
			return 0;
		}
		/// <summary>
		/// s is not used; rows draw in list order.
		/// </summary>
		private void frame_draw(ValteRio.Math.Vector3 s){
			for(int i=0; i<list.Count; ++i){
				list[i].draw();
			}
		}
		
		public void main(ValteRioInput input){
			frame.main(input);
		}
		public void draw(){
			frame.draw();
		}
	};
	private TestScene.UserInfoObject info = new TestScene.UserInfoObject();

	
	
	public TestScene(){
	}
	public void init(ValteRioSceneManager.NextParamInterface param){
	}
	public void main(ValteRioInput input){
	}
	public void draw(){
	}
	public void fiexdMain(){
		
	}
	public void exit(){
		
	}
	public void onGui(){
		
	}


	public NetworkThreadObject[] connect(NetworkCommon.EndCallback callback){
		return null;
	}
	public void onApplication(bool b){
		
	}
}
