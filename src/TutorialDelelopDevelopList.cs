/*
 * Runs a tutorial version of the unit development screen. Narration comes first, then a pointing
 * finger leads the player to the run button. The inherited mode value drives a state machine
 * through confirmation, capital deduction, unit replacement, the development animation and a final
 * notice. main advances the state once per frame and draw renders whichever layer is active; both
 * read shared base fields such as the unit object, the selected development index, the thumbnails
 * and the caution dialog. Dialog callbacks change the state from inside the dialog's own update,
 * so the waiting state only runs the dialog.
 */
using System;
using UnityEngine;
using ValteRio;


class TutorialDelelopDevelopList : DevelopList
    {
    	/// <summary>
    	/// Narration shown first; while it is non-null it takes all input and main does nothing
    	/// else.
    	/// </summary>
    	TutorialNaviObject m_naviObj = null;
		/// <summary>
		/// Pointer animation created when narration ends; it is dropped once the run button is
		/// accepted or development starts.
		/// </summary>
		FingerAnimObject m_finger = null;
		/// <summary>
		/// Alias for the base mode value, so this class's states 0 to 31 share storage with the
		/// base screen's state.
		/// </summary>
		int m_seq { get { return mode; } set { mode = value; } }	// 基底 DevelopList の状態 (MODE)

        /// <summary>
        /// The wsobj argument is not passed on; the base receives null in its place.
        /// </summary>
        public TutorialDelelopDevelopList(MenuScene manager, START startwork, byte tag, MSObject msobj, WSObject wsobj)
            : base(manager, startwork, tag, msobj, null)
        {
        }
		
		/// <summary>
		/// Returns two requests in order: a ticket fetch, then a tutorial-advance request carrying
		/// step 20. Both use the title dummy-connect flag.
		/// </summary>
		public override NetworkThreadObject[] startConnect()
    	{
        	NetworkThreadObject[] next = new NetworkThreadObject[]{
							LocalSaveData.createGetTicketThread(m_manager,NetworkSetting.IS_DUMMY_CONNECT_TITLE,null,false),
							TutorialMenuScene.createNextTutorialThread(m_manager,20,NetworkSetting.IS_DUMMY_CONNECT_TITLE)
							};
        	return next;
    	}

		/// <summary>
		/// Guide drawing is turned off for this screen.
		/// </summary>
		public override bool isDrawGuide()
		{
			return false;
		}

		/// <summary>
		/// Narration is built from text entries 100, 101 and 102 before base.init runs.
		/// </summary>
		public override void init()
		{
			m_naviObj = new TutorialNaviObject(TutorialTextDataBase.createTutorialText(new int[]{
					100,
					101,
					102
				}),false);
			base.init();
		}
		
        public override void main(ValteRioInput input)
        {
        	
			// Narration blocks everything else: the finger, the guide, the state machine and
			// m_main_anim.Update are all skipped until it reports its end. The frame it ends also
			// returns early, after creating the finger with 670, 110, 225.
			if(m_naviObj != null)
			{
				m_naviObj.main(input);
				if(m_naviObj.getEndCheck())
				{
					m_naviObj = null;
					m_finger = new FingerAnimObject(670,110,225);
				}
				return;
			}
			
			if(m_finger != null)
			{
				m_finger.main();
			}
			
			m_guideObj.main();
			
			int getCapital;
      		ValteRioFontSystem.ValteRioStringData[] value;
			int develop_Capital;
			ValteRioFontSystem.ValteRioStringData[] value_02;
			
			
            switch (m_seq)
            {
                // States 0 and 1 each pass through in one frame, so state 2 is reached on the
                // third frame after the narration ends.
                case 0:
                    m_seq = 1;
                    break;


                case 1:
                    m_seq = 2;
                    break;

                case 2:
                    // Needs both a touch on pointer 0 and a touch-up on the run button in the same
                    // frame.
                    if (input.isTouch(0) && m_runbutton.isTouchUp(input))
                    {
                       
				        getCapital = 0;
					    getCapital = m_unitObj.getDevelopCapital(m_devIndex);
					    // Affordability is checked by subtraction. With 1000 capital and a cost of
					    // 1200 the result is -200, so only a single notice appears and the state
					    // parks in 20 with no purchase. With a cost of 300 the dialog shows 1000
					    // >> 700.
					    if(GlobalDatas.m_userdata.m_capital - getCapital < 0)
					    {
					      setCautionSingle(false,"CAPITAL不足夠。",-1);
					      m_seq = 20;
					      break;
					    }
					    
					    m_finger = null;

						// State 20 is set before the dialog is built, so the dialog's update runs
						// from the next frame. Its yes and no callbacks then move the state to 21
						// or 22 and clear m_caution.
						m_seq = 20;

  					    value = new ValteRioFontSystem.ValteRioStringData[]{
					         GameParameter.T("進行開發原始機體將消失。", 1.0f, Color.red),
					         GameParameter.T("\n確定進行開發嗎？", 1.0f, Color.black),
					         GameParameter.T("\n持有CAPITAL：", 1.0f, Color.black),
					         GameParameter.T(GlobalDatas.m_userdata.m_capital.ToString(), 1.0f, Color.blue),
					         GameParameter.T(" >> ", 1.0f, Color.black),
					         GameParameter.T((GlobalDatas.m_userdata.m_capital - getCapital).ToString(), 1.0f, Color.red)
					         };
					      m_caution = CautionObject.createYesNoObjectTutorial(
					        delegate{
					          m_seq = 21;
					          m_caution = null;
					        },
					        delegate{
					          m_seq = 22;
					          m_caution = null;
					        },
					        value);
                    }
                    break;

				// Replaces the scene with the next tutorial step; only state 24 leads here.
				case 3:
					m_manager.clearAddScene(new TutorialDelelopDevelopListTop02(m_manager));
					break;

                case 10:  
                    break;

                // Builds the same confirmation text as state 2 but opens it through the base
                // setCaution instead of the yes/no tutorial dialog. No code in this class sets
                // state 16.
                case 16:
                  develop_Capital = 0;
                  develop_Capital = m_unitObj.getDevelopCapital(m_devIndex);
                  if(GlobalDatas.m_userdata.m_capital - develop_Capital < 0)
                  {
                    setCautionSingle(false,"CAPITAL不足夠。",-1);
                    m_seq = 20;
                    break;
                  }
                  m_seq = 20;
                  value_02 = new ValteRioFontSystem.ValteRioStringData[]{
			         GameParameter.T("進行開發原始機體將消失。", 1.0f, Color.red),
			         GameParameter.T("\n確定進行開發嗎？", 1.0f, Color.black),
			         GameParameter.T("\n持有CAPITAL：", 1.0f, Color.black),
			         GameParameter.T(GlobalDatas.m_userdata.m_capital.ToString(), 1.0f, Color.blue),
			         GameParameter.T(" >> ", 1.0f, Color.black),
			         GameParameter.T((GlobalDatas.m_userdata.m_capital - develop_Capital).ToString(), 1.0f, Color.red)
			         };
                  setCaution(value_02, string.Empty);
                  break;

                // Waiting state: only the dialog runs, and its callbacks are what leave this
                // state.
                case 20:
				  if(m_caution != null)m_caution.main(input);
				  break;

				case 21:
					m_seq = 30;
					break;
				
				// Declining returns to waiting for the run button. The finger was cleared on
				// acceptance and is not recreated here.
				case 22:
					m_seq = 2;
					break;

                case 23:
                    break;

                case 24:
					DevSuccess(true);
					m_seq = 3;
					break;
				case 30:
					// Applies the purchase locally: the cost is deducted, the source unit's save
					// entry is removed, and an entry for the developed unit is added.
					GlobalDatas.m_userdata.m_capital -= m_unitObj.getDevelopCapital(m_devIndex);
					GlobalDatas.m_userdata.m_units.Remove(m_unitObj.getSaveData());
					m_unit_developAfter = new UnitData();
				    m_unit_developAfter.item_id = m_unitObj.getSeverItemID();
				    // The new unit takes development target 0, with lasting 9, level 1 and
				    // levelcap 0, whatever m_devIndex holds.
				    m_unit_developAfter.id = m_unitObj.getDevelopID(0);
				    m_unit_developAfter.lasting = 9;
					m_unit_developAfter.level = 1;
					m_unit_developAfter.levelcap = 0;


					GlobalDatas.m_userdata.m_units.Add(m_unit_developAfter);
					// The source id is read from the removed save entry, and the new id from the
					// entry just built.
					m_develop_animObj = new DevelopAnimObject(m_unitObj.getSaveData().id,m_unit_developAfter.id);
					m_finger = null;
					m_seq = 31;

					break;
				case 31:
					// Runs the animation each frame. The state stays at 31 until the animation
					// ends and GlobalDatas.isProcessEnd returns true; then loading is disabled,
					// the final notice is shown and the state parks at 20.
					if(m_develop_animObj != null)
					{
					  m_develop_animObj.main(input);
					}
					if(m_develop_animObj != null && !m_develop_animObj.isEnd())
					{
						break;
					}

					m_develop_animObj = null;
					if(!GlobalDatas.isProcessEnd())
					{
					  break;
					}
					
					ValteRioSceneManager.m_loadingEnable = false;
					setCautionSingle2();
					m_seq = 20;
					break;
            }
            
		    // Reached on every frame except those while the narration is active.
		    m_main_anim.Update();
        }
        
		public override void draw()
		{		
		    // While the development animation exists it is the only thing drawn, hiding the list
		    // and any dialog.
		    if(m_develop_animObj != null)
		    {
		      m_develop_animObj.draw();
		      return;
		    }
		
			ValteRio2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH+"bg/bg_kaihatsu_sekkei.png",
									       0, 0, 720, 480, 
									       10,
									       ValteRio.Math.Matrix44.createTranslate(0,0,0),
									       0.5f,0.5f,0.5f,1.0f,0,0,1.0f,1.0f);
    		m_page_00.Draw();
    		m_page_01.Draw();
			m_main_anim.Draw();
    		// Each slot's level is drawn twice, black and then white, 2 pixels up and left, which
    		// gives a drop shadow. For slot 1 the shadow sits at 305,214 and the white text at
    		// 303,212.
    		for(int i = 0;i < 3;i++)
    		{
      			if(m_devThumbnailObj[i] != null)
      			{
        		  m_devThumbnailObj[i].draw();
        		  ValteRio2DManager.drawText("Lv " + m_unitObj.getDevelopLevel(i),
        		  						 127 + 178 * i,
        		  						 214,
        		  						 0,
        		  						 new Color(0,0,0),
        		  						 10,10,
        		  						 TextAnchor.UpperCenter);
        		  ValteRio2DManager.drawText("Lv " + m_unitObj.getDevelopLevel(i),
        		  						 125 + 178 * i,
        		  						 212,
        		  						 0,
        		  						 new Color(1,1,1),
        		  						 10,10,
        		  						 TextAnchor.UpperCenter);				
      			}
			}

      		if(m_beforeThumbnailObj != null)
      		{
      		  m_beforeThumbnailObj.draw();
			  float strsize;

			  //【機体名】
      		  strsize = ValteRio2DManager.getStringSafeSize_Width(m_unitObj.getName(),
			   												  10,
			   												  448+ 7);
			  ValteRio2DManager.drawText(m_unitObj.getName(),
			  						 162,
			  						 246,
			  						 0,
			  						 new Color(0,0,0),
			  						 strsize,strsize,
			  						 TextAnchor.UpperLeft);
			  ValteRio2DManager.drawText(m_unitObj.getName(),
			  						 160,
			  						 244,
			  						 0,
			  						 new Color(1,1,1),
			  						 strsize,strsize,
			  						 TextAnchor.UpperLeft);

			  //【武器名】
			  strsize = ValteRio2DManager.getStringSafeSize_Width(m_unitObj.getWeaponName(),
															  10,
															  306+ 4);
			  ValteRio2DManager.drawText(m_unitObj.getWeaponName(),
									 217,
									 278,
									 0,
									 new Color(0,0,0),
									 strsize,strsize,
									 TextAnchor.UpperLeft);
			  ValteRio2DManager.drawText(m_unitObj.getWeaponName(),
									 215,
									 276,
									 0,
									 new Color(1,1,1),
									 strsize,strsize,
									 TextAnchor.UpperLeft);
			  ValteRio2DManager.drawText(m_unitObj.getLevel().ToString(),
			  						 242,
			  						 310,
			  						 0,
			  						 new Color(0,0,0),
			  						 10,10,
			  						 TextAnchor.UpperCenter);
			  ValteRio2DManager.drawText(m_unitObj.getLevel().ToString(),
			  						 240,
			  						 308,
			  						 0,
			  						 new Color(1,1,1),
			  						 10,10,
			  						 TextAnchor.UpperCenter);


			  //【レアリティ】
			  for(int i = 0;i < m_unitObj.getRarity();i++)
			  {
			  	// Draws one star per rarity point, stepping 38 pixels from x 371; rarity 3 draws
			  	// at 371, 409 and 447. Before each draw the shared animation is set to sequence 9,
			  	// moved and updated.
			  	m_rare_anim.ChangeSeq(9);
				m_rare_anim.m_pos =  new Vector3(371 + i * (37 + 1),316,0);
				m_rare_anim.Update();
			  	m_rare_anim.Draw();
			  }
      		}

      		if(m_afterThumbnailObj != null)
      		{
      		  m_afterThumbnailObj.draw();

			  float strsize;
				
			  // Target details show only once the unit's level reaches the level required by the
			  // selected development. Otherwise each field shows the placeholder and the cost
			  // shows 0. In both cases the fields sit 102 pixels below the source unit's fields.
			  if(m_unitObj.getLevel() >= m_unitObj.getDevelopLevel(m_devIndex))
			  {
			    //開放
			    MSObject the_obj = MSObject.createObjectNoSave(
			    m_unitObj.getDevelopID(m_devIndex),
			    1,
			    0,
			    GameParameter.UNIT_TYPE.NORMAL_UNIT);

			    //【機体名】
	      		strsize = ValteRio2DManager.getStringSafeSize_Width(the_obj.getName(),
				   												  10,
				   												  448+ 7);
				ValteRio2DManager.drawText(the_obj.getName(),
					  				   162,
					  				   246 + 102,
					  				   0,
					  				   new Color(0,0,0),
					  				   strsize,strsize,
					  				   TextAnchor.UpperLeft);
				ValteRio2DManager.drawText(the_obj.getName(),
				  					   160,
				  					   244 + 102,
				  					   0,
				  					   new Color(1,1,1),
				  					   strsize,strsize,
				  					   TextAnchor.UpperLeft);

				//【武器名】
				strsize = ValteRio2DManager.getStringSafeSize_Width(the_obj.getWeaponName(),
																  10,
																  306+ 4);
				ValteRio2DManager.drawText(the_obj.getWeaponName(),
									   217,
									   278 + 102,
									   0,
									   new Color(0,0,0),
									   strsize,strsize,
									   TextAnchor.UpperLeft);
				ValteRio2DManager.drawText(the_obj.getWeaponName(),
									   215,
									   276 + 102,
									   0,
									   new Color(1,1,1),
									   strsize,strsize,
									   TextAnchor.UpperLeft);
				ValteRio2DManager.drawText(the_obj.getLevel().ToString(),
					  					   242,
					  					   310 + 102,
					  					   0,
					  					   new Color(0,0,0),
					  					   10,10,
					  					   TextAnchor.UpperCenter);
    			ValteRio2DManager.drawText(the_obj.getLevel().ToString(),
					  					   240,
					  					   308 + 102,
					  					   0,
					  					   new Color(1,1,1),
					  					   10,10,
					  					   TextAnchor.UpperCenter);

				//【レアリティ】
				for(int i = 0;i < the_obj.getRarity();i++)
				{
				  m_rare_anim.ChangeSeq(9);
				  m_rare_anim.m_pos =  new Vector3(371 + i * (37 + 1),316+ 102,0);
				  m_rare_anim.Update();
				  m_rare_anim.Draw();
				}

				//【開発費用】
				ValteRio2DManager.drawText(m_unitObj.getDevelopCapital(m_devIndex).ToString(),
    						 										568,
    						 										449,
    						 										0,
    						 										new Color(0,0,0),
    						 										12,12,
    						 										TextAnchor.UpperRight);
  
				}
				else
				{
				  //不開放
				  string str = "不明";
				  //【機体名】
	      		  strsize = ValteRio2DManager.getStringSafeSize_Width(str,
				   												  10,
				   												  448+ 7);
				  ValteRio2DManager.drawText(str,
				  						 162,
				  						 246 + 102,
				  						 0,
				  						 new Color(0,0,0),
				  						 strsize,strsize,
				  						 TextAnchor.UpperLeft);
				  ValteRio2DManager.drawText(str,
				  						 160,
				  						 244 + 102,
				  						 0,
				  						 new Color(1,1,1),
				  						 strsize,strsize,
				  						 TextAnchor.UpperLeft);

				  //【武器名】
				  strsize = ValteRio2DManager.getStringSafeSize_Width(str,
				  												  10,
				  												  306+ 4);
				  ValteRio2DManager.drawText(str,
										 217,
										278 + 102,
										 0,
										 new Color(0,0,0),
										 10,10,
										 TextAnchor.UpperLeft);
				  ValteRio2DManager.drawText(str,
										 215,
										 276 + 102,
										 0,
										 new Color(1,1,1),
										 10,10,
										 TextAnchor.UpperLeft);
				  ValteRio2DManager.drawText(str,
				  						 217,
				  						 310 + 102,
				  						 0,
				  						 new Color(0,0,0),
				  						 10,10,
				  						 TextAnchor.UpperLeft);
				  ValteRio2DManager.drawText(str,
				  						 215,
				  						 308 + 102,
				  						 0,
				  						 new Color(1,1,1),
				  						 10,10,
				  						 TextAnchor.UpperLeft);
				
				  //【レアリティ】
				  ValteRio2DManager.drawText(str,
				  						 382,
				  						 310 + 102,
				  						 0,
				  						 new Color(0,0,0),
				  						 10,10,
				  						 TextAnchor.UpperCenter);
			      ValteRio2DManager.drawText(str,
				  						 380,
				  						 308 + 102,
				  						 0,
				  						 new Color(1,1,1),
				  						 10,10,
				  						 TextAnchor.UpperCenter);


				  //【開発費用】
				  ValteRio2DManager.drawText("0",
    						 				 588,
    						 				 449,
    						 				 0,
    						 				 new Color(0,0,0),
    						 				 12,12,
    						 				 TextAnchor.UpperRight);
				}
      		}			
		  m_change_cursor_anim.Update();
    	  m_change_cursor_anim.Draw();
    	  
		  // The capital label and value use the same shadow technique, anchored left at x 400 and
		  // right at x 700.
		  ValteRio2DManager.drawText("持有CAPITAL：",
  						 			400+2,
  						 			18+8,
  						 			0,
  						 			new Color(0,0,0),
  						 			12,12,
  						 			TextAnchor.MiddleLeft);
    	  ValteRio2DManager.drawText("持有CAPITAL：",
  						 			400,
  						 			18+6,
  						 			0,
  						 			new Color(1,1,1),
  						 			12,12,
  						 			TextAnchor.MiddleLeft);

		  ValteRio2DManager.drawText(GlobalDatas.m_userdata.m_capital.ToString(),
  						 			700+2,
  						 			18+8,
  						 			0,
  						 			new Color(0,0,0),
  						 			12,12,
  						 			TextAnchor.MiddleRight);
    	  ValteRio2DManager.drawText(GlobalDatas.m_userdata.m_capital.ToString(),
  						 			700,
  						 			18+6,
  						 			0,
  						 			new Color(1,1,1),
  						 			12,12,
  						 			TextAnchor.MiddleRight);
    	   m_runbutton.draw();

		  m_returnbutton.draw();

		  //ガイド
		  m_guideObj.draw();
		  
		  // Overlays are drawn last, in the order dialog, narration, finger, so the finger appears
		  // above the narration.
		  if(m_caution != null) m_caution.draw();
		  
		  if(m_naviObj != null)m_naviObj.draw();
		  if(m_finger != null)m_finger.draw();

		}
	
        
	}
