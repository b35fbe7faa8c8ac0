/*
 * Runs the item-use sequence of this form as a state machine that advances one step per call.
 * State 0 lets the player scroll through workVec_ and pick an item for workChip_. State 1 plays
 * the result in the steps held in useItemStep_. Choosing an item works out four deltas (running
 * cost, look price, satisfaction, knowledge) from the item, a ratio from the chip and an attribute
 * combination; steps 0 to 3 animate them and add them to the working copy in useItemPoint_. The
 * sequence then branches to a seed find (9), a building level-up (5, 6, 10) or a no-effect notice
 * (8), and each branch ends in step 4, where confirming writes useItemPoint_ into the chip and
 * returns to state 0. A select press during state 1 skips the step in progress.
 */
using kairo.common.cfg;
using kairo.unity.graph;
using kairo.unity.lib;
using kairo.unity.ui;
using kairo.unity.util;

using game;
using main;
using data;
using scene;
using java;

namespace form {
	/// <summary>
	/// サブ画面周り
	/// </summary>
	public partial class SubForm : MyFormBase {
		/// <summary>
		/// アイテムを使う
		/// </summary>
		bool ProUseItem()
		{
			// With nothing to list there is nothing to choose, so the form pops straight away and
			// returns Pop's result.
			if (workVec_.Size() <= 0)
				return Pop();

			// State 0 is the item list; the chosen row index stays in workInts_[0] and is read
			// back when select is pressed.
			if (winExeState_ == 0) {
				SetSoftLabel(AppData.softLabels_[0], AppData.softLabels_[3]);

				// ソフトキーが押されたらループ中止で，親側でリフレッシュしてもらうよう伝える
				if (ap_.IsPushSoftLabel(3)) {
					ap_.frmGame_.ResetOffscreen();
					return Pop();
				}

				// スクロールコントールができるようにしておく
				int[] ret = AppData.ScrollControl(workInts_[0], workInts_[1], workVec_.Size(), 6, false);
				workInts_[0] = ret[0];
				workInts_[1] = ret[1];

				// 決定したらアイテムを適応
				if (gc_.CheckKeyPulse(Canvas.KEY_SELECT) && workChip_ != null) {
					// とりあえず一つ選んだことにする
					data.Item item = (data.Item)workVec_.ElementAt(workInts_[0]);
					// An item with no stock left is ignored, and the list stays open.
					if (0 < item.GetHaveNum()) {
						useItemdaiseikouBlink_ = null;
						useItemNoEffect_ = false;
						useItemBuildLvUp_ = false;
						item.newFlag_ = 1;
						item.AddNum(-1);
						useItemStr_ = string.Empty;
						useItemFindSeed_ = int.MinValue;
						useItemStep_ = 0;
						useItemLvUpBlock_ = false;
						useItemStateUpBuildFontHeight_ = 20;
						useItemStateUpBuildStr_ = string.Empty;

						// effectを生き物と施設の効果で書き換え
						int[] itemEffect = new int[] {
							item.itemAddCost_,
							item.itemlookPrice_,
							item.itemAddSatisfaction_,
							item.itemAddKnow_
						};

						// 効果データを作る
						useItemPoint_ = new int[] {
							workChip_.runningCost_,
							workChip_.lookPrice_,
							workChip_.satisfaction_,
							workChip_.knowledge_
						};

						// The stats from before the item are kept separately, because step 5 puts
						// them back after the building is rebuilt.
						useItemOldParam_ = new int[useItemPoint_.Length];
						for (int i = 0; i < useItemPoint_.Length; i++) {
							useItemOldParam_[i] = useItemPoint_[i];

							// ありえないマイナスはいけない
							if (useItemPoint_[i] + itemEffect[i] <= 0)
								itemEffect[i] = 0;
						}

						// アイテム効果計算用のギミック
						useItemUpDownOrg_ = new int[4];
						useItemUpDown_ = new int[4];
						useItemPos_ = 0;
						useItemFrame_ = 0;
						workBlink_ = new Counter(10);
						workBlink_.SetFlag(false);

						// アイテムの効果を計算して加算
						useItemAddPoint_ = new int[4];
						// ratio[0] acts as a percentage on each effect (divided by 100 below), and
						// ratio[1] == 0 selects the special mode.
						int[] ratio = workChip_.GetItemEffectRatio(item.ID_);

						// 台所友の会限定アイテムか
						useItemDaiseikou_ = ratio[1] == 0;
						// Special mode also gets its own blink counter for display.
						if (useItemDaiseikou_)
							useItemdaiseikouBlink_ = new Counter(10);

						// アイテムを使った回数記録
						workChip_.itemUseNum_[item.ID_]++;
						// The per-item use count is capped at 99. These counts are the input that
						// plant scripts check for seed finds.
						if (99 < workChip_.itemUseNum_[item.ID_])
							workChip_.itemUseNum_[item.ID_] = 99;

						useItemUpParamFlag_ = false;
						// comb == 0 favours the player: gains on score stats double, losses halve,
						// and for cost (index 0) rises halve while cuts double. comb == 2 does the
						// reverse. Any other value leaves the deltas unchanged.
						int comb = item.CheckCombi(workChip_.GetMapBlock().attribute_);
						for (int i = 0; i < useItemAddPoint_.Length; i++) {
							// マイナスの場合の整頓
							useItemAddPoint_[i] = (itemEffect[i] * ratio[0]) / 100;

							// 台所友の会限定アイテムの場合，効果は逆になる。
							if (useItemDaiseikou_) {
								// In special mode only changes that help survive: cost may only
								// fall and the other stats may only rise.
								if (i != 0 && useItemAddPoint_[i] < 0)
									useItemAddPoint_[i] = 0;
								if (i == 0 && 0 < useItemAddPoint_[i])
									useItemAddPoint_[i] = 0;
							}

							if (comb == 0) {
								if (i != 0) { // 得点系
									if (0 < useItemAddPoint_[i])
										useItemAddPoint_[i] *= 2;
									if (useItemAddPoint_[i] < 0)
										useItemAddPoint_[i] /= 2;
								} else { // 経費系
									if (0 < useItemAddPoint_[i])
										useItemAddPoint_[i] /= 2;
									if (useItemAddPoint_[i] < 0)
										useItemAddPoint_[i] *= 2;
								}
							}
							if (comb == 2) {
								if (i != 0) { // 得点系
									if (0 < useItemAddPoint_[i])
										useItemAddPoint_[i] /= 2;
									if (useItemAddPoint_[i] < 0)
										useItemAddPoint_[i] *= 2;
								} else { // 経費系
									if (0 < useItemAddPoint_[i])
										useItemAddPoint_[i] *= 2;
									if (useItemAddPoint_[i] < 0)
										useItemAddPoint_[i] /= 2;
								}
							}

							// 効果アップしたかしてないか
							if (!useItemUpParamFlag_) {
								// The flag is set if any change helps. The same rule sets upParamFlag
								// in step 5.
								if (i == 0 && useItemAddPoint_[i] < 0) // 経費
									useItemUpParamFlag_ = true;
								else if (i != 0 && 0 < useItemAddPoint_[i]) // 得点系，文字ズレ対策
									useItemUpParamFlag_ = true;
							}
						}

						// スペシャルエフェクト
						useItemKairo_ = null;
						// Rewinds that animation so it starts from its first frame when the
						// sequence begins.
						ap_.resKairo_.seb[77].SetCurFrame(0);

						SetSoftLabel(AppData.softLabels_[0], AppData.softLabels_[0]);
						// Moves to the result sequence; useItemStep_ was reset to 0 above.
						winExeState_ = 1;

						// 初回時はアイテムフォーム作る
						Refresh(true);
					}
				}
			} else if (winExeState_ == 1) {
				// カイロのタイマー
				if (useItemKairo_ != null) {
					// The timer adds 157 per call. After 26 calls it is 4082; on the 27th it
					// reaches 4239, passes 4096, wraps to 0 and sets the second slot to 1.
					useItemKairo_[0] += 157;
					if (4096 < useItemKairo_[0]) {
						useItemKairo_[0] = 0;
						useItemKairo_[1] = 1;
					}
				}

				// A single select press is read once here and passed to whichever step is running,
				// so that step finishes at once.
				bool skipFlag = gc_.CheckKeyPulse(Canvas.KEY_SELECT);

				// フラッシュ／エフェクトのフェード演出
				if (useItemStep_ == 0) {
					int MAX_FRAME = 40;
					useItemFrame_++;

					// Frames 1 to 38 ease the position toward 84. Frames 39 and 40 are not eased,
					// and the value is snapped to 84 once the frame passes 50.
					if (useItemFrame_ < MAX_FRAME - 1)
						useItemPos_ = Graph.Easing(0, 84, MAX_FRAME, useItemFrame_, 100);
					if (MAX_FRAME + 10 < useItemFrame_ || skipFlag ) {
						useItemPos_ = 84;
						useItemStep_ = 1;
						useItemFrame_ = 0;
					}
				} else if (useItemStep_ == 1) {
					// The frame counter wraps at the effect's length, so reaching 0 means one full
					// cycle has played.
					useItemFrame_ = (useItemFrame_ + 1) % ap_.resEffect_.seb[10].GetMaxFrame();
					if (useItemFrame_ == 0 || skipFlag) {
						int STATE_NONE_RETURN = 0;
						int STATE_LV_UP = 1;
						int STATE_SEED = 2;

						int useState = STATE_NONE_RETURN;
						useItemFindSeed_ = int.MinValue;
						
						// 0だとレベルアップしない
						for (int i = 0; i < useItemAddPoint_.Length; i++) {
							// Any nonzero delta, up or down, counts as a change, so the sequence
							// goes on to apply and animate the deltas.
							if (useItemAddPoint_[i] != 0)
								useState = STATE_LV_UP;
						}

						// マップの効果が適応するか
						if (useState == STATE_NONE_RETURN) {
							// 一つもパラメータは増えない事が確定した場合
							if (workChip_.GetMapBlock().attribute_ == 6) {
								// 花壇だったらシードチェック
								for (int i = 0; i < ap_.plantdata_.Length; i++) {
									// シードのスクリプトから出てくるなら登場させる
									if (ap_.plantdata_[i].CheckScript(workChip_.itemUseNum_)) {
										// The first plant in table order whose script matches the
										// use counts wins; later matches are not checked.
										useItemStr_ = LT("<0>を発見した", ap_.plantdata_[i].name_);
										useItemFindSeed_ = i;
										useState = STATE_SEED;
										break;
									}
								}
							}
							
							// 生き物のフラグ変化だった場合強制終了
							if (useState == STATE_SEED) {
								// Jumps straight to step 9 and skips the apply and count-down
								// steps, because no delta is nonzero.
								useItemDaiseikou_ = false;
								useItemPos_ = 0;
								useItemFrame_ = 0;
								useItemStep_ = 9;
								return true;
							}

							// 変化がない場合
							if (useState == STATE_NONE_RETURN) {
								useItemNoEffect_ = true;
								// The counter starts at 20, and step 8 runs it down to -20.
								useItemNoneFrame_ = 20;
								useItemStep_ = 8;
								return true;
							}
						}

						// エフェクトは終了
						useItemStep_ = 2;
						// Step 2 applies the deltas once the blink counter has passed more than 3
						// times.
						useItemFrame_ = 10;
					}
				} else if (useItemStep_ == 2) {
					workBlink_.BlinkCount();
					if (3 < workBlink_.GetBlinkPassCount() || skipFlag) {
						for (int i = 0; i < useItemAddPoint_.Length; i++) {
							useItemPoint_[i] += useItemAddPoint_[i];
							// Stats never go below zero here, even when a scaled negative delta is
							// larger than the current value.
							if (useItemPoint_[i] < 0)
								useItemPoint_[i] = 0;
							if (useItemAddPoint_[i] == 0)
								continue;

							// Only changed stats get a 20-frame countdown, so step 3 animates just
							// those.
							useItemUpDown_[i] = 20;
						}

						// ステータスが何か上がる効果でないならネタ切れの音にする
						if (useItemUpParamFlag_)
							ap_.PlaySe(28);
						// The sound plays only when useItemUpParamFlag_ was set while the deltas
						// were computed.
						useItemStep_ = 3;
					}
				} else if (useItemStep_ == 3) {
					// Each nonzero countdown moves one step toward 0 per call, so a full animation
					// takes 20 calls. downflag stays true only once every countdown is 0.
					int DEST_NUM = 1;
					bool downflag = true;
					for (int i = 0; i < useItemUpDown_.Length; i++) {
						if (useItemUpDown_[i] == 0)
							continue;

						downflag = false;
						if (0 < useItemUpDown_[i]) {
							useItemUpDown_[i] -= DEST_NUM;
							useItemUpDownOrg_[i] -= DEST_NUM;
						} else {
							useItemUpDown_[i] += DEST_NUM;
							useItemUpDownOrg_[i] += DEST_NUM;
						}
					}

					if (downflag || skipFlag) {
						for (int i = 0; i < useItemUpDown_.Length; i++) {
							useItemUpDown_[i] = 0;
							// useItemUpDownOrg_ is reset to 20 once the count-down finishes.
							useItemUpDownOrg_[i] = 20;
						}
						// システム上セット
						useItemStep_ = 4;

						// アイテムによって見つけた生き物の表示をする
						if (workChip_.GetMapBlock().attribute_ == 6) {
							// 花壇だったらシードチェック
							for (int i = 0; i < ap_.plantdata_.Length; i++) {
								// シードのスクリプトから出てくるなら登場させる
								if (ap_.plantdata_[i].CheckScript(workChip_.itemUseNum_)) {
									// Unlike step 1, this runs after the deltas were applied and
									// plays the find sound before going to step 9.
									useItemStr_ = LT("<0>を発見した", ap_.plantdata_[i].name_);
									useItemFindSeed_ = i;
									ap_.PlaySe(35);

									// 生き物のフラグ変化だったら強制終了
									useItemPos_ = 0;
									useItemFrame_ = 0;
									useItemStep_ = 9;
									return true;
								}
							}
						}

						// レベルアップ
						int[][] lvUpcheck = workChip_.GetMapBlock().lvUpScript_;
						// Each lvUpScript_ row reads as {stat index, threshold, next level}. Stats
						// are checked in order 0 to 3, and the first row whose threshold the new
						// value meets decides. Example: row {2, 100, 7} with satisfaction 120
						// gives nextLv 7.
						if (0 < lvUpcheck.Length) {
							int[] lvupParams = new int[4];
							int nextLv = int.MinValue;
							for (int i = 0; i < useItemAddPoint_.Length; i++) {
								// lvupParams starts at zero, so this line amounts to an assignment
								// from the already-updated stat.
								lvupParams[i] += useItemPoint_[i]; // 更新後か更新前はここで決まる
								if (lvupParams[i] < 0)
									lvupParams[i] = 0;
								if (Config.DEBUG)
									Log.Info("i=" + i + "point=" + lvupParams[i], null);
								for (int k = 0; k < lvUpcheck.Length; k++) {
									int[] lvUp = lvUpcheck[k];
									// 増減チェック
									if (lvUp[0] == i) {
										if (lvUp[1] <= lvupParams[i]) {
											nextLv = lvUp[2];
											break;
										}
									}
								}
								// 二重チェックはしない
								if (nextLv != int.MinValue)
									break;
							}

							if (Config.DEBUG)
								Log.Info("nextLv=" + nextLv, null);
							// Without a match, step stays 4, which was set above.
							if (nextLv != int.MinValue) {
								useItemBuildLvUp_ = true;
								useItemWait_ = 10;
								useItemFrame_ = 0;
								useItemNextLv_ = nextLv;
								useItemStep_ = 5;
							}
						}
					}
				} else if (useItemStep_ == 4) {
					// OK決まらない場合はここの決定で止める
					SetSoftLabel(AppData.softLabels_[0], AppData.softLabels_[3]);

					// タッチされたら決定
					if(skipFlag || ap_.IsPushSoftLabel(3)) {
						// 他人のデータを書き込んで終了
						workChip_.runningCost_ = useItemPoint_[0];
						// The chip's stats change only here, on confirm; every earlier step works
						// on the useItemPoint_ copy.
						workChip_.lookPrice_ = useItemPoint_[1];
						workChip_.satisfaction_ = useItemPoint_[2];
						workChip_.knowledge_ = useItemPoint_[3];

						// アイテム紹介したら見つけたシードの見つけた感情処理を消す
						if (useItemFindSeed_ != int.MinValue)
							ap_.plantdata_[useItemFindSeed_].findFlag_ = 0;

						// 教授チュートリアル
						if (useItemBuildLvUp_) {
							// レベルアップしたら施設紹介・開発チュートリアル処理
							if (workChip_.GetMapBlock().attribute_  == 5) {
								// ExeTutorial returning true clears active_; the same pattern
								// repeats for the checks below.
								if (ap_.ExeTutorial(35))
									active_ = false;
							}
							if (workChip_.GetMapBlock().attribute_  == 1) {
								if (ap_.ExeTutorial(36))
									active_ = false;
							}
						}
						if (useItemNoEffect_)
							if (ap_.ExeTutorial(34))
								active_ = false;

						// 実験施設の特定レベルになった時の会話
						data.MapBlock check = workChip_.GetMapBlock();
						// At level 12 of attribute 5, three specific block ids each start their
						// own tutorial and always clear active_.
						if (check.attribute_ == 5 && check.Lv_ == 12) {
							if (check.id_ == 32) {
								active_ = false;
								ap_.ExeTutorial(55);
							}
							if (check.id_ == 35) {
								active_ = false;
								ap_.ExeTutorial(56);
							}
							if (check.id_ == 38) {
								active_ = false;
								ap_.ExeTutorial(57);
							}
						}

						// Going back to state 0 reopens the item list, keeping the cursor.
						winExeState_ = 0;
					}
				} else if (useItemStep_ == 5) {
					// Waits for one full loop of the level-up animation before rebuilding.
					useItemFrame_ = (useItemFrame_ + 1) % ap_.resGame_.seb[13].GetMaxFrame();
					if (useItemFrame_ == 0 || skipFlag) {
						//ムービー開始
						ap_.PlaySe(35);
						// blockIndex_ must change before GetMapBlock is read, so mb and the loop
						// bounds below describe the new level's block.
						workChip_.blockIndex_ = useItemNextLv_;
						data.MapBlock mb = workChip_.GetMapBlock();
						useItemStr_ = mb.name_;
						useItemPos_ = 0;

						int curX = workChip_.ax_;
						int curY = workChip_.ay_;
						// The use counts are copied before the Setup calls and restored after, so
						// the item history survives the rebuild.
						byte[] bkItemNum = new byte[workChip_.itemUseNum_.Length];
						for (int i = 0; i < bkItemNum.Length; i++)
							bkItemNum[i] = workChip_.itemUseNum_[i];

						for (int j = 0; j < workChip_.GetMapBlock().GetHeight(); j++) {
							for (int i = 0; i < workChip_.GetMapBlock().GetWidth(); i++) {
								// The chip at offset (0,0) is workChip_ itself. Every other cell
								// in the block's width by height, counted from ax_ and ay_, is a
								// map chip that gets the new block id and its own part of the
								// block.
								if (i == 0 && j == 0) {
									workChip_.Setup(ap_.map_, mb.block_[j][i]);
									workChip_.blockIndex_ = mb.id_;
								} else {
									ap_.map_.mapChip_[curY + j][curX + i].blockIndex_ = mb.id_; // めっちゃ大事
									ap_.map_.mapChip_[curY + j][curX + i].Setup(ap_.map_, mb.block_[j][i]);
								}
							}
						}
						// These are the stats from before the item; step 4 writes useItemPoint_
						// over them when the player confirms.
						workChip_.runningCost_ = useItemOldParam_[0];
						workChip_.lookPrice_ = useItemOldParam_[1];
						workChip_.satisfaction_ = useItemOldParam_[2];
						workChip_.knowledge_ = useItemOldParam_[3];

						// アイテム使用記録の引継ぎ
						for (int i = 0; i < bkItemNum.Length; i++)
							workChip_.itemUseNum_[i] = bkItemNum[i];

						// アップグレード説明文
						data.MapBlock check = workChip_.GetMapBlock();
						useItemStateUpBuildFontHeight_ = 20;
						if (check.attribute_ == 5) {
							// The message text depends on the new block's attribute: capacity for
							// 5, production for 1, and none for other attributes.
							useItemStateUpBuildStr_ = LT("住めるｶｲﾛくんの数が <co=25,25,255><0></co>体に増えた", check.homeCapacity_);
						}
						if (check.attribute_ == 1) {
							//　生産枠を増やす
							useItemStateUpBuildStr_ = LT("1週間の生産体数が <co=25,25,255><0></co>体に増えた", check.createMax_);
						}

						bool upParamFlag = false;
						for (int i = 0; i < useItemAddPoint_.Length; i++) {
							if (useItemAddPoint_[i] == 0)
								continue;

							if (i == 0 && useItemAddPoint_[i] < 0) // 電気代
								upParamFlag = true;
							else if (i != 0 && 0 < useItemAddPoint_[i]) // それ以外
								upParamFlag = true;
						}

						// Creating the array starts the timer that is updated at the top of state
						// 1.
						if (upParamFlag)
							useItemKairo_ = new int[2];

						useItemStep_ = 6;
					}
				} else if (useItemStep_ == 6) {
					useItemLvUpBlock_ = true;

					//ムービー待ち
					int MAX_FRAME = 40;
					useItemFrame_++;

					// Same easing as step 0, but toward 59; after frame 50 the sequence moves to
					// step 10.
					if (useItemFrame_ < MAX_FRAME - 1)
						useItemPos_ = Graph.Easing(0, 59, MAX_FRAME, useItemFrame_, 100);

					if (MAX_FRAME + 10 < useItemFrame_ || skipFlag ) {
						useItemPos_ = 59;
						useItemStep_ = 10;
						useItemFrame_ = 0;
					}
				} else if (useItemStep_ == 7) {
					SetSoftLabel(AppData.softLabels_[0], AppData.softLabels_[3]);
					if (gc_.CheckKeyPulse(Canvas.KEY_SELECT) || ap_.IsPushSoftLabel(3))
						winExeState_ = 0;
				} else if (useItemStep_ == 8) {
					// Runs from 20 down past -20, which takes 41 calls unless skipped, and then
					// waits for confirm in step 4.
					useItemNoneFrame_--;
					if(useItemNoneFrame_ < -20 || skipFlag) {
						useItemNoneFrame_ = -20;
						//ネタ切れの時変化もない場合は強制終了
						useItemStep_ = 4;
					}
				} else if (useItemStep_ == 9) {
					useItemLvUpBlock_ = true;

					//ムービー待ち
					int MAX_FRAME = 40;
					useItemFrame_++;

					if(useItemFrame_ < MAX_FRAME - 1)
						useItemPos_ = Graph.Easing(0, 59, MAX_FRAME, useItemFrame_, 100);
					
					// After frame 40 the timer starts once; the null check stops it from being
					// reset on later calls.
					if((MAX_FRAME < useItemFrame_ && useItemKairo_ == null) || skipFlag) {
						// 生き物のフラグ変化で，保証割れもなしなので強制カイロ視線移動を入れる
						useItemKairo_ = new int[] {0, 0};
					}
					if(MAX_FRAME + 10 < useItemFrame_ || skipFlag) {
						useItemPos_ = 59;
						useItemStep_ = 4;
						useItemFrame_ = 0;
					}
				} else if (useItemStep_ == 10) {
					// The sound plays on the first call, when the value is still 20, and again on
					// a skip.
					if (useItemStateUpBuildFontHeight_ == 20 || skipFlag)
						ap_.PlaySe(28);
					// レベルアップしたものの説明文
					useItemStateUpBuildFontHeight_--;
					// Counting from 20 to below -40 takes 61 calls before the confirm step.
					if (useItemStateUpBuildFontHeight_ < -40 || skipFlag) {
						useItemStateUpBuildFontHeight_ = -40;
						useItemStep_ = 4; // 施設属性ごとの文を表示
					}
				}
			}
			// Returning true keeps this process running; every exit that closes the form returns
			// Pop's result instead.
			return true;
		}

	}
}
