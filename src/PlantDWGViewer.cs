using Autodesk.Revit.DB;
using Autodesk.Revit.Exceptions;
using static DraviLix.EPShared;
using System;
using System.IO;
using System.Windows.Forms;
using View = Autodesk.Revit.DB.View;

namespace DraviLix {
	public class PlantDWGViewer {
		//Revit APIで使用するオブジェクト
		/// <summary>
		///  読み込んだDWGファイルを表すRevit Element（任意の型にキャストしても良い）
		/// </summary>
		private Element m_selected = null;

		/// <summary>
		/// 読み込んだ画像データの元になるView
		/// </summary>
		private View m_currentView = null;

		/// <summary>
		/// 読み込んだ画像ファイル
		/// </summary>
		private Sketch3D m_currentSketch3D = null;

		private Document m_CurDocument = null;
		public Document CurDocument {
			get { return m_CurDocument; }
		}

		private TransactionContainer m_TransactionContainer = null;
		public TransactionContainer TransactionContainer {
			get { return m_TransactionContainer; }
		}


		/// <summary>
		/// DWG読込時のDetailLevel情報を格納する
		/// 3Dによる読込の場合用
		/// 3Dの場合は、それに伴うSolidモードを記憶する
		/// この値の設定時、検討中画像のデータを更新する。
		/// （3DようView作成時は、ここからDetailLevelにより作成するため）
		/// </summary>
		private ViewDetailLevel m_detailLevel = ViewDetailLevel.Fine; //3Dのため、Fineで読込む

		public ViewDetailLevel DetailLevel {
			set {
				m_detailLevel = value;
				// Clearing the flag makes the rebuild use the chosen detail level. No shown code
				// sets it back to true.
				m_isSelectView = false;
				//画像更新
				UpdateSketch3D();
			}
			get {
				return m_detailLevel;
			}
		}

		public Sketch3D CurrentSketch3D {
			get { return m_currentSketch3D; }
		}


		/// <summary>
		/// View切り替え時にViewの画像設定方法を切り替えるフラグ
		/// </summary>
		private bool m_isSelectView = true;

		public PlantDWGViewer(Document _CurDocument, TransactionContainer _TransactionContainer) {
			m_CurDocument = _CurDocument;
			m_TransactionContainer = _TransactionContainer;
		}

		/// <summary>
		/// 3D画像の取得
		/// 呼出の都度、詳細度を切り替えるためにはフィールドにDetailLevelを格納しておき、
		/// そのDetailLevelに応じて画像データを切り替える
		/// View切り替え時は、詳細度毎にDWGViewを切り替えて生成する必要がある。
		/// </summary>
		private void UpdateSketch3D() {
			if (m_currentSketch3D == null || m_selected == null) {
				return;
			}
			GeometryData _gd;
			Graphics3DData updated3DData;
			Graphics3DData original3DData;

			if (m_isSelectView == true) { //View切り替え時
				_gd = new GeometryData(m_CurDocument.Application, m_selected, m_currentView);
				//結果表示用変数に、画像データを詳細度により切り替えて格納する
				m_detailLevel = ViewDetailLevel.Undefined; //詳細度をリセットする（無いと、DL変更時にm_detailLevelの入り乱れあり）
			} else { //View切り替え時以外
				_gd = new GeometryData(m_CurDocument.Application, m_selected, m_detailLevel, m_currentView);
			}

			updated3DData = _gd.Data3D;
			// Requires a sketch from a successful SetupPreview; after a failed preview it is null.
			original3DData = m_currentSketch3D.Data3D;
			// Keep the coordinate system of the existing sketch so a rebuild changes only the
			// geometry, not how it is oriented for display.
			updated3DData.CurrentUCS = original3DData.CurrentUCS;
			m_currentSketch3D.Data3D = updated3DData;
		}


		/// <summary>
		/// DWGファイルを読み込み、Revit Elementをm_selectedに格納し、
		/// DWGファイルを指して参照するビューを表すRevit DB Viewをm_currentViewに格納し、
		/// プレビュー用の画像データをm_currentSketch3Dに格納する。
		/// </summary>
		public bool SetupPreview(string _strDrawingName) {
			string DWGFullPath = _strDrawingName;
			// Every path out of this method commits this transaction, including the failure path.
			m_TransactionContainer.Start(LocalRM.GetString("ObtainDrawingImageTransaction"));

			try {
				//削除
				DeleteSelected();

				// Obtain current document
				Document _doc = m_CurDocument;
				// Obtain DWGImportOptions
				DWGImportOptions _opts = new DWGImportOptions();


				_opts.ColorMode = ImportColorMode.Inverted;
				_opts.CustomScale = 0;
				_opts.OrientToView = true;
				_opts.Placement = ImportPlacement.Centered;
				_opts.ThisViewOnly = false;
				_opts.Unit = ImportUnit.Default;
				_opts.VisibleLayersOnly = false;

				//生成要素
				ElementId eid = null;
				try {
					//生成View
					bool _suc = _doc.Import(DWGFullPath, _opts, _doc.ActiveView, out eid);
					//生成要素から対象DWG要素を取得
					m_selected = _doc.GetElement(eid);

					// Create an ElementSet containing the imported element
					ElementSet _final = new ElementSet();
					_final.Insert(m_selected);

					//非表示設定
					// Hiding in the active view leaves the drawing visible only through the sketch. If
					// the import (a drawing that is not found) or this throws, the warning is shown, any
					// import is deleted, the deletion is committed and false is returned with no sketch.
					_doc.ActiveView.HideElements(ElementSetConverter.ToIDList(_final));  // Hide the ElementSet
					//コミット
					m_TransactionContainer.Commit();

				} catch (Autodesk.Revit.Exceptions.ArgumentException) {
					RevitMessageBox.Show(LocalRM.GetString("CannotImport_String") + System.IO.Path.GetFileName(DWGFullPath) + LocalRM.GetString("_InSettingString"), LocalRM.GetString("ImportString"), MessageBoxIcon.Warning);

					//トランザクション終了
					DeleteSelected();
					m_TransactionContainer.Commit();
					m_currentSketch3D = null;
					return false;
				}

				//画面表示の基となっているViewを格納する
				m_currentView = _doc.ActiveView;

				//プレビュー用の画像データを取得する
				GeometryData _gd = new GeometryData(m_CurDocument.Application, m_selected, m_currentView);
				// Replaces any earlier sketch, so its coordinate system is not carried over.
				m_currentSketch3D = new Sketch3D(_gd.Data3D);

				return true;
			} catch {
				// Any other exception commits what was done so far and goes on to the caller; a rollback
				// would bring back an earlier import that DeleteSelected has already let go of.
				m_TransactionContainer.Commit();
				throw;
			}
		}

		/// <summary>
		/// 現在生成しているDWG階の削除
		/// </summary>
		public void DeleteSelected() {
			// Nothing to remove before the first import.
			if (m_selected != null) {
				m_TransactionContainer.BeginTransaction();
				m_CurDocument.Delete(m_selected.Id);
				m_TransactionContainer.EndTransaction();
				m_selected = null;
			}
		}
	}
}
