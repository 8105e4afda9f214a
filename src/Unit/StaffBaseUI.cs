/*
 * Fills a staff card widget from a StaffBase record. Apply pushes the name, team visuals, picture,
 * grade, position icon, play style, usability marker and signature into serialized sub-component
 * holders; the public setters can also be called on their own. Each setter returns quietly when
 * its target widget is unassigned, so one prefab class can drive card layouts that contain only
 * some of these parts. Symbol and emblem setters convert the team number to a team ID and read a
 * TeamListTBL row, while colours and team name use the number directly. The signature step clones
 * materials per card and tints them from a grade-based colour set, or hides both signature
 * textures.
 */
using System;
using UnityEngine;

namespace Unit
{
    /// <summary>
    /// スタッフUIの基底クラス
    /// </summary>
    public class StaffBaseUI : UIBase
    {
        /// <summary>
        /// スタッフ名を格納しているクラス
        /// </summary>
        [SerializeField]
        protected UnitSub.PlayerName name = null;

        /// <summary>
        /// チームアイコンを格納しているクラス
        /// </summary>
        [SerializeField]
        protected UnitSub.TeamBase team = null;
        
        /// <summary>
        /// スタッフアイコンを格納しているクラス
        /// </summary>
        [SerializeField]
        protected UnitSub.StaffPosition position = null;

        /// <summary>
        /// 投打スタイルを格納しているクラス
        /// </summary>
        [SerializeField]
        protected UnitSub.PlayStyle playStyle = null;
        
        /// <summary>
        /// スタッフ画像を格納しているクラス
        /// </summary>
        [SerializeField]
        protected UnitSub.PlayerCard card = null;

        /// <summary>
        /// ランク(成長前、成長後)を格納しているクラス
        /// </summary>
        [SerializeField]
        protected UnitSub.StaffGrade grade = null;
        
        /// <summary>
        /// 使用できるかどうかのアイコンを格納しているクラス
        /// </summary>
        [SerializeField]
        protected UnitSub.RetiredIcon usable = null;
        
        /// <summary>
        /// スタッフのランクを格納しているクラス
        /// </summary>
        [SerializeField]
        protected UnitSub.PlayerRank rank = null;
        
        /// <summary>
        /// スタッフUIにスタッフ情報を適用する
        /// </summary>
        /// <param name="staffBase">staffBase</param>
        public void Apply(StaffBase staffBase)
        {
            //名前
            SetStaffName(staffBase);

            //チームロゴ
            SetTeamNameFromTeamNo(staffBase.teamNo);

            //ゆるキャラアイコン
            SetTeamSymbolFromTeamNo(staffBase.teamNo);

            //チームエンブレム
            SetTeamEmblemFromTeamNo(staffBase.teamNo);

            //アイコン周辺色(第二カテゴリー)
            SetTeamColorFromTeamNo(staffBase.teamNo);

            //アイコン枠色(第三カテゴリー)
            SetTeamSubColorFromTeamNo(staffBase.teamNo);

            //画像
            SetStaffPicture(staffBase.staffID, card.enum_PictureSize);

            //成長後か
            SetStaffGrade(staffBase, grade.enum_Size, false);

            //ポジション(監督、コーチ)
            SetStaffPosition(staffBase.staffPosition);

            //投打スタイル
            SetPlayStyle(staffBase.staffStyle, playStyle.enum_Size);
            
            //使用できるスタッフか
            SetUsableIcon(staffBase.isUsable);
            
            //サインの確認
            SetSignature(staffBase);
        }

        /// <summary>
        /// スタッフの名前を設定する
        /// </summary>
        /// <param name="staff">staff</param>
        /// <param name="nameType">nameType</param>
        public void SetStaffName(StaffBase staff, UnitEnum.NameType nameType = UnitEnum.NameType.Name_Only)
        {
            // Layouts without a name label skip naming entirely; otherwise the label gets the
            // staff's shortName.
            if (name.label_Name == null)
            {
                return;
            }

            //ラベル適用
            UIUtil.SetLabel(name.label_Name, staff.shortName);
        }

        /// <summary>
        /// スタッフの名前オプションを設定する
        /// </summary>
        /// <param name="labelOption">labelOption</param>
        public void SetNameOption(LabelOptionInfo labelOption)
        {
            // Uses the same guard as SetStaffName, so styling only applies to layouts with a name
            // label. Each colour ID is resolved through ContentsColorTBL, and effectOption is cast
            // straight to UILabel.Effect, so its numeric value must match that enum's ordering.
            if (name.label_Name == null)
            {
                return;
            }

            //ラベルにフォントのカラーを設定
            name.label_Name.color = ContentsColorTBL.GetColor(labelOption.nameColorID);

            //グロー(発光)を指定
            name.label_Name.effectStyle = (UILabel.Effect)labelOption.effectOption;

            //アウトライン(輪郭)のカラーを設定
            name.label_Name.effectColor = ContentsColorTBL.GetColor(labelOption.effColorID);

            //グロー(発光)にグラデーションをかけるかどうか
            name.label_Name.applyGradient = labelOption.isGradation;

            //上部のグラデーションの色を設定
            name.label_Name.gradientTop = ContentsColorTBL.GetColor(labelOption.topGradationColorID);

            //下部のグラデーションの色を設定
            name.label_Name.gradientBottom = ContentsColorTBL.GetColor(labelOption.botGradationColorID);
        }
        
        /// <summary>
        /// スタッフポジションを設定する
        /// </summary>
        /// <param name="pos">pos</param>
        /// <param name="isEng">isEng</param>
        public void SetStaffPosition(Staff.Position pos, bool isEng = true)
        {
            // Returns without change if the layout has no position sprite. Otherwise the small
            // icon name for the position is looked up and applied with the third argument false,
            // the same flag that SetStaffGrade exposes as makePixelPerfect.
            if (position.sprite_Position == null)
            {
                return;
            }

            //アイコンの取得
            string icon = StaffCard.Utility.GetPositionSmallIcon(pos);

            //アイコンの適用
            UIUtil.SetSprite(position.sprite_Position, icon, false);
        }
        
        /// <summary>
        /// 投打スタイルを設定する
        /// </summary>
        /// <param name="style">style</param>
        /// <param name="sizeType">sizeType</param>
        public void SetPlayStyle(PlayStyle style, UnitEnum.Size sizeType)
        {
            //背景があるなら
            if (playStyle.sprite_Style != null)
            {
                //背景を設定
                SetPlayStyleSprite(style, sizeType);
            }
            //テキストがあるなら
            else if (playStyle.label_Style != null)
            {
                //テキストを設定
                SetPlayStyleLabel(style);
            }
        }
        
        /// <summary>
        /// 投打スタイル(画像)を設定する
        /// </summary>
        /// <param name="style">style</param>
        /// <param name="sizeType">sizeType</param>
        private void SetPlayStyleSprite(PlayStyle style, UnitEnum.Size sizeType)
        {
            // If the sprite has no atlas, or its atlas texture is not loaded, the card common
            // atlas is assigned first so the background name below can resolve. The name is
            // derived from playStyle.enum_Size rather than from the sizeType argument.
            if (playStyle.sprite_Style.atlas == null || playStyle.sprite_Style.atlas.texture == null)
            {
                playStyle.sprite_Style.atlas = AppAtlas.Utility.GetCardCommonAtlas();
            }

            //引数を元に背景名を取得
            string bgName = StaffCard.Utility.GetStyleBGName(style, playStyle.enum_Size);
            
            //背景を適用
            UIUtil.SetSprite(playStyle.sprite_Style, bgName, false);
        }

        /// <summary>
        /// 投打スタイル(テキスト)を設定する
        /// </summary>
        /// <param name="style">style</param>
        private void SetPlayStyleLabel(PlayStyle style)
        {
            //文言を取得する
            string styleWord = Manage.Utility.GetPlayStyle(style);
            
            //文言を適用
            UIUtil.SetLabel(playStyle.label_Style, styleWord);

            //ラベルにフォントのカラーを設定
            playStyle.label_Style.color = StaffCard.Utility.GetPlayStyleColor(style);
        }
        
        /// <summary>
        /// スタッフ画像を設定する
        /// </summary>
        /// <param name="staffID">staffID</param>
        /// <param name="sizeType">sizeType</param>
        public void SetStaffPicture(int staffID, UnitEnum.Size sizeType)
        {
            // Does nothing when the layout has no picture texture. The photo size comes from
            // card.enum_PictureSize, which is also the value Apply passes as sizeType.
            if (card.texture_Picture == null)
            {
                return;
            }

            StaffCard.Utility.SetStaffPhoto(card.texture_Picture, card.enum_PictureSize, staffID);

        }

        /// <summary>
        /// スタッフランク(成長前、成長後)を設定する
        /// </summary>
        /// <param name="staff">staff</param>
        /// <param name="sizeType">sizeType</param>
        /// <param name="makePixelPerfect">makePixelPerfect</param>
        public void SetStaffGrade(StaffBase staff, UnitEnum.Size sizeType, bool makePixelPerfect = true)
        {
            // A layout with a grade label just shows the grade as a number. Layouts without one
            // build the grade from background, mark and glow-border sprites instead, and each of
            // those sprites is optional.
            if (grade.label_Grade == null)
            {
                if (grade.sprite_GradeBG != null)
                {
                    // Falls back to the player card icon atlas when the background sprite has no
                    // atlas or an unloaded texture, so the icon name chosen below can resolve.
                    if (grade.sprite_GradeBG.atlas == null || grade.sprite_GradeBG.atlas.texture == null)
                    {
                        grade.sprite_GradeBG.atlas = Card.Utility.GetPlayerCardIconAtlas();
                    }
                    // Only the Large size uses the first icon; every other size uses the second.
                    string bgName = sizeType == UnitEnum.Size.Large ? 
                        "Player_Card_Icon_01" : 
                        "Player_Card_Icon_02";
                    
                    UIUtil.SetSprite(grade.sprite_GradeBG, bgName, makePixelPerfect);
                }

                if (grade.sprite_GradeMark != null)
                {
                    // The mark sprite uses the card common atlas as its fallback instead, and in
                    // this branch it always gets the same mark icon whatever the size.
                    if (grade.sprite_GradeMark.atlas == null || grade.sprite_GradeMark.atlas.texture == null)
                    {
                        grade.sprite_GradeMark.atlas = AppAtlas.Utility.GetCardCommonAtlas();
                    }

                    UIUtil.SetSprite(grade.sprite_GradeMark, "Player_Card_Icon_03",
                        makePixelPerfect);
                }

                //ランク枠(輝き)を設定
                SetEffectGradeBorder(staff);
            }
            else
            {
                // The grade enum is cast to int, so the label shows its underlying number; for
                // example, a grade whose value is 3 displays as 3.
                UIUtil.SetLabel(grade.label_Grade, (int) staff.grade);
            }
        }
        
        /// <summary>
        /// ランク枠(輝き)を設定する
        /// </summary>
        /// <param name="staff">staff</param>
        private void SetEffectGradeBorder(StaffBase staff)
        {
            // Layouts without a border sprite get no glow. The border name depends on the staff
            // and on grade.enum_Size, so the glow follows the card's configured size rather than
            // the sizeType passed to SetStaffGrade.
            if (grade.sprite_GradeBorder == null)
            {
                return;
            }

            //背景名を取得
            string bgName = StaffCard.Utility.GetBorderBGName(staff, grade.enum_Size);
            
            UIUtil.SetSprite(grade.sprite_GradeBorder, bgName, false);
        }
        
        /// <summary>
        /// 使用できるかどうかのアイコンを設定する
        /// </summary>
        /// <param name="isUsable">isUsable</param>
        private void SetUsableIcon(bool isUsable)
        {
            // Layouts without a retired icon skip this. The icon is made active only for unusable
            // staff, so for usable staff it is hidden.
            if (usable.go_RetiredIcon == null)
            {
                return;
            }

            //アクティブを設定
            UIUtil.SetActive(usable.go_RetiredIcon, !isUsable);

            // Usable staff stop here, because the hidden icon needs no sprite and the component
            // lookup below can be skipped.
            if (isUsable)
            {
                return;
            }
            
            // The UISprite is taken from the GameObject that was just activated, and its sprite is
            // then set to the unusable mark.
            UISprite sprite = usable.go_RetiredIcon.GetComponent<UISprite>();
            
            //アイコンを設定
            StaffCard.Utility.SetCardIcon(sprite, "Staff_Unusable_Icon", true);
        }

        /// <summary>
        /// サインの対象か確認してあるならテクスチャを、無いなら無効化する
        /// </summary>
        /// <param name="staff">staff</param>
        private void SetSignature(StaffBase staff)
        {
            // All three must be present for a signature to appear. If any is missing, if no image
            // exists for staffNO, or if no colour set exists for the grade, control falls through
            // to the end, where both signature textures are deactivated.
            if (staff != null && rank.texture_Signature != null && rank.texture_SignatureEff != null)
            {
                //サインの画像を取得
                Texture2D signature    = Manage.Utility.GetPlayerSignatureImage(staff.staffNO);

                if (signature != null)
                {
                    //サインのロゴを設定
                    UIUtil.SetTexture(rank.texture_Signature, signature, false);

                    // Filled by GetPlayerSignatureColor. The code below reads indices 0 to 3, so a
                    // colour set found for a grade needs at least four entries: a tint and two
                    // fills for the logo material, and a tint for the effect material.
                    Color[] colorSet = null;
                    
                    //カラーコードリストに存在するなら
                    if (Manage.Utility.GetPlayerSignatureColor(staff.grade, out colorSet))
                    {
                        //サインのロゴを有効
                        UIUtil.SetActive((MonoBehaviour)rank.texture_Signature, true);

                        //サインのロゴを有効
                        UIUtil.SetActive((MonoBehaviour)rank.texture_SignatureEff, true);
                
                        Material[] matList = new Material[2];

                        // Object.Instantiate clones each material, so the tints written below
                        // affect only this card; editing the shared material directly would
                        // recolour every widget that uses it.
                        matList[0] = UnityEngine.Object.Instantiate(rank.texture_Signature.material);
                        matList[1] = UnityEngine.Object.Instantiate(rank.texture_SignatureEff.material);

                        if (matList[0] != null)
                        {
                            matList[0].SetColor("_TexTintColor", colorSet[0]);
                            matList[0].SetColor("_FillColor0", colorSet[1]);
                            matList[0].SetColor("_FillColor1", colorSet[2]);
                            rank.texture_Signature.material = matList[0];
                        }
                    
                        if (matList[1] != null)
                        {
                            // The effect material receives the signature as its main texture, so
                            // the effect layer draws the same image as the logo, tinted with the
                            // fourth colour.
                            matList[1].SetTexture("_MainTex", signature);
                            matList[1].SetColor("_TexTintColor", colorSet[3]);
                            rank.texture_SignatureEff.material = matList[1];
                        }

                        // Returning here skips the deactivation below, which therefore runs only
                        // when one of the conditions above failed.
                        return;
                    }
                }
            }
            
            //サインのロゴを無効
            UIUtil.SetActive((MonoBehaviour)rank.texture_Signature, false);
            
            //サインのロゴを無効
            UIUtil.SetActive((MonoBehaviour)rank.texture_SignatureEff, false);
        }

        /// <summary>
        /// チーム名を設定する
        /// </summary>
        /// <param name="teamNo">teamNo</param>
        /// <param name="language">language</param>
        /// <param name="length">length</param>
        public void SetTeamNameFromTeamNo(int teamNo, UnitEnum.Language language = UnitEnum.Language.English, UnitEnum.Length length = UnitEnum.Length.Full)
        {
            // Skipped when the layout has no team name label. The team number is cast to byte for
            // the lookup, so values above 255 wrap, and 256 becomes 0. Apply relies on the
            // defaults, English at full length.
            if (team.label_TeamName == null)
            {
                return;
            }

            UIUtil.SetLabel(team.label_TeamName, Manage.Utility.GetTeamName((byte) teamNo, language, length));


        }
        
        /// <summary>
        /// チームのゆるキャラアイコンを設定する
        /// </summary>
        /// <param name="teamID">teamID</param>
        /// <param name="symbolType">symbolType</param>
        public void SetTeamSymbolFromTeamID(int teamID, UnitEnum.TeamSymbol symbolType = UnitEnum.TeamSymbol.Symbol_32)
        {
            // Exits early when there is no symbol sprite or no TeamListTBL row for the ID; in both
            // cases the sprite keeps whatever it showed before.
            if (team.sprite_TeamSymbol == null)
            {
                return;
            }

            TeamListData teamList = TeamListTBL.GetData(teamID);
            
            if (teamList == null)
            {
                return;
            }

            // Symbol_32 pairs the 32 atlas with the row's teamSymbol, and Symbol_64 pairs the 64
            // atlas with teamLogo_Temp01. Any other type shows the placeholder flag sprite on
            // whatever atlas is already assigned.
            if (symbolType == UnitEnum.TeamSymbol.Symbol_32)
            {
                //アトラスを32に設定
                team.sprite_TeamSymbol.atlas = AppAtlas.Utility.GetTeamSymbolAtlas();

                //制御系のスプライトに変更
                UIUtil.SetSprite(team.sprite_TeamSymbol, teamList.teamSymbol, true);
            }
            else if (symbolType == UnitEnum.TeamSymbol.Symbol_64)
            {
                //アトラスを64に設定
                team.sprite_TeamSymbol.atlas = AppAtlas.Utility.GetTeamSymbolAtlas_64();

                //制御系のスプライトに変更
                UIUtil.SetSprite(team.sprite_TeamSymbol, teamList.teamLogo_Temp01, true);
            }
            else
            {
                //ダミーテクスチャをセットする
                UIUtil.SetSprite(team.sprite_TeamSymbol, "PlayerCard_Flag_Null", true);
            }
                    
            //チームシンボルを更新
            team.sprite_TeamSymbol.MarkAsChanged();
        }
        
        /// <summary>
        /// チームのゆるキャラアイコンを設定する
        /// </summary>
        /// <param name="teamNo">teamNo</param>
        /// <param name="symbolType">symbolType</param>
        public void SetTeamSymbolFromTeamNo(int teamNo, UnitEnum.TeamSymbol symbolType = UnitEnum.TeamSymbol.Symbol_32)
        {
            // Converts the team number to a team ID and then delegates; Apply reaches the symbol
            // this way with the default Symbol_32.
            this.SetTeamSymbolFromTeamID(Manage.Utility.GetTeamIDFromTeamNO(teamNo), symbolType);
        }
        
        /// <summary>
        /// チームのエンブレムを設定する
        /// </summary>
        /// <param name="teamID">teamID</param>
        /// <param name="emblemType">emblemType</param>
        public void SetTeamEmblemFromTeamID(int teamID, UnitEnum.TeamEmblem emblemType = UnitEnum.TeamEmblem.Emblem_Base)
        {
            if (team.texture_TeamEmblem == null)
            {
                return;
            }
            
            //テクスチャを初期化する
            UIUtil.SetTexture(team.texture_TeamEmblem, (Texture2D)null, false);

            // Because the texture was cleared just before, a team ID with no table row leaves the
            // emblem empty rather than showing a previously applied team's emblem.
            TeamListData teamList = TeamListTBL.GetData(teamID);

            if (teamList == null)
            {
                return;
            }

            // Stays null for any emblem type not handled by the switch, and that null name is
            // passed on to GetTeamEmblemTexture unchanged.
            string emblemName = null;

            //エンブレムタイプによって取得するエンブレム名を選択
            switch (emblemType)
            {
                // Each emblem type selects a different name column of the team row.
                // Emblem_Primart_main uses teamLogo_Temp03, Emblem_Primart uses teamLogo_Temp02,
                // and Emblem_Base, the default used by Apply, uses teamEmblem.
                case UnitEnum.TeamEmblem.Emblem_Primart_main:
                    emblemName = teamList.teamLogo_Temp03;
                    break;
                case UnitEnum.TeamEmblem.Emblem_Primart:
                    emblemName = teamList.teamLogo_Temp02;
                    break;
                case UnitEnum.TeamEmblem.Emblem_Base:
                    emblemName = teamList.teamEmblem;
                    break;
                default:
                    break;
            }

            //エンブレムを設定する
            UIUtil.SetTexture(team.texture_TeamEmblem, Manage.Utility.GetTeamEmblemTexture(emblemName), false);
        }
        
        /// <summary>
        /// チームのエンブレムを設定する
        /// </summary>
        /// <param name="teamNo">teamNo</param>
        /// <param name="emblemType">emblemType</param>
        public void SetTeamEmblemFromTeamNo(int teamNo, UnitEnum.TeamEmblem emblemType = UnitEnum.TeamEmblem.Emblem_Base)
        {
            // Uses the same number-to-ID conversion as SetTeamSymbolFromTeamNo before delegating.
            this.SetTeamEmblemFromTeamID(Manage.Utility.GetTeamIDFromTeamNO(teamNo), emblemType);
        }
        
        /// <summary>
        /// チーム色を設定する
        /// </summary>
        /// <param name="teamNo">teamNo</param>
        /// <param name="alpha">alpha</param>
        public void SetTeamColorFromTeamNo(int teamNo, float alpha = 1.0f)
        {
            if (team.widget_TeamColor == null)
            {
                return;
            }

            // The colour is looked up by the byte-cast team number, and its alpha is then
            // replaced. With alpha 0.5, for example, the widget gets the team's RGB at half
            // opacity whatever alpha the lookup returned.
            Color col = Manage.Utility.GetTeamColor((byte) teamNo);

            col.a = alpha;
            
            //チーム色を適応する
            UIUtil.SetColor(team.widget_TeamColor, col);
        }

        /// <summary>
        /// チームサブ色を設定する
        /// </summary>
        /// <param name="teamNo">teamNo</param>
        /// <param name="alpha">alpha</param>
        public void SetTeamSubColorFromTeamNo(int teamNo, float alpha = 1.0f)
        {
            if (team.widget_TeamSubColor == null)
            {
                return;
            }

            // Mirrors SetTeamColorFromTeamNo for the sub-colour widget: RGB comes from the team's
            // sub colour and alpha from the argument, which defaults to 1.0 as Apply uses it.
            Color subColor = Manage.Utility.GetTeamSubColor((byte) teamNo);
            subColor.a = alpha;
            
            //サブチーム色を適応する
            UIUtil.SetColor(team.widget_TeamSubColor, subColor);

        }
    }
}
