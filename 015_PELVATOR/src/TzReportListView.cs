/*
 * Keeps an ordered print queue of reports in a single list group, shown as large icons. Each
 * item's Tag holds a TzReportInfo, a TzDataRow or a file path string. Items arrive three ways: as
 * tree nodes dropped from the report tree, as items dragged within the list to reorder them, and
 * as files dropped from disk. Drag handlers choose the drop effect and move a hidden preview list
 * along with the cursor. Drops work out an insert position and rebuild Items in one batch inside
 * BeginUpdate/EndUpdate. When the list is empty, a hint drawn into the background image is shown;
 * ReadOnly blocks editing, dragging and the properties dialog.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using IxtaVik;
using PelriDor;
using TelbeNix;

namespace PelvaTor
{
    /// <summary>
    /// Реализация списка для оформления печатных документов
    /// </summary>
    public class TzReportListView : ListView
    {
        /// <summary>
        /// Raised after items are added, cleared or deleted, so listeners can react to the new
        /// Items.Count; reordering by drag does not raise it.
        /// </summary>
        public event EventHandler ItemsCountChanged = null;

        /// <summary>
        /// Документ меняет режим работы: только просмотр или просмотр/редактирование
        /// </summary>
        public bool ReadOnly
        {
            get { return readOnly; }
            set { readOnly = value; }
        }

        /// <summary>
        /// Nesting guard for BeginUpdate/EndUpdate: only the outermost pair reaches the base
        /// ListView methods.
        /// </summary>
        private TzEventLocker lockUpdate   = new TzEventLocker(true, null);

        /// <summary>
        /// Static, so shared by every instance: OnDragEnter stores the tree node being dragged in
        /// here.
        /// </summary>
        public static Object dropObject    = null;
        /// <summary>
        /// Static flag set in OnDragEnter when a tree node arrives with an allowed effect of
        /// exactly Move; this class never resets it.
        /// </summary>
        public static bool StartedDragTreeNode = false;

        /// <summary>
        /// Когда true - нужно отображать подсказку "Drag reports for printing" 
        /// в центре окна. Когда false - не отображать подсказку 
        /// </summary>
        private bool isHintVisible
        {
            get { return _isHintVisible; }
            set
            {
                if (_isHintVisible != value)
                {
                    if (value == true)
                        this.BackgroundImage = (Image)backgroundImageSaved;
                    else
                    {
                        backgroundImageSaved = (Bitmap)this.BackgroundImage;
                        this.BackgroundImage = null;
                    }
                }
                _isHintVisible = value;
            }
        }

        private bool _isHintVisible = true;


        /// <summary>
        /// Экземпляр дерева, откуда может перетаскивать список "Print Reports"
        /// </summary>
        public TzReportTree ReportTree
        {
            get { return tree; }
            set { tree = value; }
        }

        /// <summary>
        /// Passed to TzReportTree.ShowProperties when an item's properties are opened.
        /// </summary>
        private TzReportTree tree;

        /// <summary>
        /// Hidden child list that shows one item under the cursor as a drag preview while something
        /// is dragged over this control.
        /// </summary>
        private ListView dragListView;

        private bool readOnly;

        private StringFormat drawFormat;
        private Font drawFont;
        private SolidBrush drawBrush;
        /// <summary>
        /// Points at the item whose properties dialog is open, and only for a document-type
        /// TzReportInfo; it is null at all other times.
        /// </summary>
        private ListViewItem itemDocument = null;
        /// <summary>
        /// Holds the hint image while it is hidden.
        /// </summary>
        private Bitmap backgroundImageSaved = null;

        private TzMenuItem mi_Properties = null;
        private TzMenuItem mi_Delete = null;

        /// <summary>
        /// Конструктор
        /// </summary>
        public TzReportListView()
        {
            this.AllowDrop = true;
            this.HeaderStyle = ColumnHeaderStyle.None;
            this.HideSelection = false;
            this.MultiSelect = true;
            this.ShowGroups = true;
            this.UseCompatibleStateImageBehavior = false;
            this.AutoArrange = false;
            this.LabelWrap = true;
            this.View = System.Windows.Forms.View.LargeIcon;
            
            drawFormat = new StringFormat();
            drawFormat.Alignment = StringAlignment.Center;
            drawFormat.LineAlignment = StringAlignment.Center;

            // Font, brush and centered format are created once here and reused by
            // CreateBackgroundImage on every resize.
            drawFont = new Font("Microsoft Sans Serif", 24.25F, FontStyle.Regular,
                GraphicsUnit.Point, ((Byte)(204)));
            drawBrush = new SolidBrush(Color.LightGray);

            mi_Properties = new TzMenuItem("Properties");
            mi_Properties.TextID = 97105;
            mi_Properties.Click += new EventHandler(mi_Properties_Click);

            mi_Delete = new TzMenuItem("Delete");
            mi_Delete.TextID = 97109;
            mi_Delete.Click += new EventHandler(mi_Delete_Click);

            this.ContextMenuStrip = new ContextMenuStrip();

            this.ContextMenuStrip.Items.Add(mi_Properties);
            this.ContextMenuStrip.Items.Add(new ToolStripSeparator());
            this.ContextMenuStrip.Items.Add(mi_Delete);
            this.ContextMenuStrip.Opening += new CancelEventHandler(ContextMenuStrip_Opening);
            
            // Images are added in order, so the indices are 0 normal, 1 checked, 2 error and 3
            // process; this class only ever assigns index 0.
            LargeImageList = ImageListExtentions.Create();
            LargeImageList.ImageSize = new System.Drawing.Size(64, 64);
            LargeImageList.Images.Add(PelvaTor.Properties.Resources.ReportLarge);
            LargeImageList.Images.Add(PelvaTor.Properties.Resources.ReportLargeChecked);
            LargeImageList.Images.Add(PelvaTor.Properties.Resources.ReportLargeError);
            LargeImageList.Images.Add(PelvaTor.Properties.Resources.ReportLargeProcess);

            // This becomes Groups[0]. Every item is put into it, and its header is refreshed on
            // each EndLocalization event.
            this.Groups.Add("reports", this.GetGroupName());

            dragListView = new ListView();
            dragListView.BorderStyle = BorderStyle.FixedSingle;
            dragListView.HeaderStyle = ColumnHeaderStyle.None;
            dragListView.HideSelection  = true;
            dragListView.MultiSelect = false;
            dragListView.ShowGroups = false;
            dragListView.UseCompatibleStateImageBehavior = false;
            dragListView.AutoArrange = true;
            dragListView.LabelWrap = true;
            dragListView.View = System.Windows.Forms.View.LargeIcon;
            dragListView.ShowGroups = false;
            dragListView.Scrollable = false;
            dragListView.Visible = false;
            // 112x112 is enough for one 64x64 icon and a wrapped label; Scrollable is off so no
            // scrollbars appear.
            dragListView.Size = new Size(112, 112);
            dragListView.LargeImageList = ImageListExtentions.Create();
            dragListView.LargeImageList.ImageSize = new Size(64, 64);
            dragListView.LargeImageList.Images.Add(PelvaTor.Properties.Resources.ReportLarge);
                        
            this.Controls.Add(dragListView);

            TzLocalization.EndLocalization += new EventHandler(TzLocalization_EndLocalization);

            // Without a manager there is no save subscription, and Manager_OnSaveDocument never
            // runs.
            if (TzClient.Manager != null)
                TzClient.Manager.OnSaveDocument += new DataSetEventHandler(Manager_OnSaveDocument);

        }

        // Здесь только непосредственные свойства я добавляю в лист
        private void ProcessNode(TreeNode node, List<Object> list)
        {
            if (node.Tag is TzReportInfo)
                list.Add((TzReportInfo)node.Tag);
            else
                if (node.Tag is TzDataRow)
                    list.Add((TzDataRow)node.Tag);
                else
                    if (node.Nodes.Count > 0)
                    {
                        foreach (TreeNode n in node.Nodes)
                            ProcessNode(n, list);
                    }
        }
     

        /// <summary>
        /// Localized header for the single group; also reapplied by TzLocalization_EndLocalization.
        /// </summary>
        private string GetGroupName()
        {
            return TzLocalization.CreateText(97107, "Print Reports");
        }

        /// <summary>
        /// Пометить список на перерисовку и запретить перерисовку
        /// </summary>
        public new void BeginUpdate()
        {
            if (lockUpdate.Unlocked)
                base.BeginUpdate();
            lockUpdate.Lock();
        }

        /// <summary>
        /// Разрешить перерисовку и перерисовать список, если помечен на перерисовку
        /// при открытой перерисовке
        /// </summary>
        public new void EndUpdate()
        {
            lockUpdate.Unlock();
            if (lockUpdate.Unlocked)
                base.EndUpdate();
        }

        /// <summary>
        /// Добавить список данных для печатных документов
        /// </summary>
        /// <param name="list">Список content'ов</param>
        /// <param name="index">Индекс, куда вставлять контенты.
        /// Если значение равно Count, то добавляем элементы 
        /// в конец списка</param>
        /// <remarks>Контент бывает двух видов:
        /// Для печатных документов: TzReportInfo
        /// Для аналитик-отчетов: TzDataRow из TzATMDataStore.Templates.Tables["Filter"]
        /// </remarks>
        public void AddReports(List<Object> list, int index)
        {
            List<ListViewItem> items = new List<ListViewItem>();

            // Добавляю старые свойства из списка
            int i = 0;
            // The bound on Items.Count keeps an index larger than the list from reading past its
            // end; i is reused below as the start of the tail.
            for (; i < index && i < this.Items.Count; i++ )        
                items.Add(this.Items[i]);               
            
            // Добавляю новые свойства в список
            foreach (Object o in list)
            {
                ListViewItem item = new ListViewItem();
                item.ImageIndex = 0;
                item.Group = this.Groups[0];

                if (o is TzReportInfo)
                {
                    TzReportInfo info = (TzReportInfo)o;

                    // A TzReportInfo with an empty ID is treated as a file on disk: its "name"
                    // field is the path, which becomes the Tag, and the label is the file name
                    // without its extension.
                    if (info.ID.GuidValue!= Guid.Empty)
                    {
                        item.Text = info.ToString();
                        item.Tag = info;
                    }
                    else
                    {
                        string filePath = info["name"].StringTrimValue;
                        item.Text = Path.GetFileNameWithoutExtension(filePath);
                        item.Tag = filePath;
                    }

                }
                else
                    if (o is TzDataRow)
                    {
                        TzDataRow row = (TzDataRow)o;
                        item.Text = row[TzReportFilterFilter.Name].StringTrimValue;
                        item.Tag = row;
                    }
                items.Add(item);
            }

            // Appends the old items from position index onward, after the inserted ones.
            for (; i < this.Items.Count; i++)
                items.Add(this.Items[i]);

            this.BeginUpdate();

            // Clearing and re-adding the whole array inside BeginUpdate/EndUpdate applies the new
            // order in one repaint.
            this.Items.Clear();   

            // Every item, old or new, is reassigned to Groups[0] before being re-added, so each
            // one appears under the single group.
            foreach (ListViewItem item in items)
                item.Group = this.Groups[0];
            this.Items.AddRange(items.ToArray());

            isHintVisible = false; 

            this.EndUpdate();

            if (ItemsCountChanged != null)
                ItemsCountChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Добавить данные для печатных документов
        /// </summary>
        /// <param name="info">Данные, генерируемые TzReportInfo</param>
        public void AddReport(TzReportInfo info)
        {
            ListViewItem item = new ListViewItem();
            item.Text = info.ToString();
            item.ImageIndex = 0;
            item.Group = this.Groups[0];

            item.Tag = info;

            this.Items.Add(item);

            isHintVisible = false; 

            this.Invalidate();

            if (ItemsCountChanged != null)
                ItemsCountChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Добавить данные для аналитик-отчетов
        /// </summary>
        /// <param name="dataRow">TzDataRow из TzATMDataStore.Templates.Tables["Filter"]</param>
        public void AddReport(TzDataRow dataRow)
        {
            ListViewItem item= new ListViewItem();
            item.Text = dataRow[TzReportFilterFilter.Name].StringTrimValue;
            item.ImageIndex = 0;
            item.Group = this.Groups[0];

            item.Tag = dataRow;

            this.Items.Add(item);

            isHintVisible = false;
            
            this.Invalidate();
            if (ItemsCountChanged != null)
                ItemsCountChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Empties the list, brings back the hint, and notifies listeners.
        /// </summary>
        public void ClearItems()
        {
            this.Items.Clear();
            isHintVisible = true;

            this.Invalidate();
            if (ItemsCountChanged != null)
                ItemsCountChanged(this, EventArgs.Empty);
        }
        
        // Запускает окно Properties на переданном элементе
        private void ShowProperties(ListViewItem item)
        {
            if ( item== null)
                    return;

            // itemDocument is set only around the ShowProperties call. A save event raised during
            // that call renames the item, and saves at any other time are ignored.
            itemDocument = null;

            // Тогда информация касается просмотра печатных документов
            if ( item.Tag is TzReportInfo )
            {
                TzReportInfo rep = item.Tag as TzReportInfo;

                // The report type is read from the info's "reportType" field; only Document
                // reports get itemDocument set.
                TzReportType type = (TzReportType)rep["reportType"].IntValue;
                itemDocument = type == TzReportType.Document ? item : null;
                // -1 is passed as the parent ID for printed reports; analytic rows below pass
                // their own parent ID instead.
                TzReportTree.ShowProperties(tree, rep.ID.GuidValue, -1, type, false, false, null, TzReportPrintFromSource.ReportListView);               
            }
            else
                // Тогда информация касается просмоттра аналитик-отчетов
                if (item.Tag is TzDataRow)
                {
                    TzDataRow dataRow = item.Tag as TzDataRow;
                    // For analytic rows, the dialog is opened by the row's FRN GUID, parent ID and
                    // FRN type rather than a report ID.
                    int parentID = dataRow[TzReportFilterFilter.ParentID].IntValue;
                    Guid FRNGuid = dataRow[TzReportFilterFilter.FRNGuid].GuidValue;
                    TzReportType type = (TzReportType)dataRow[TzReportFilterFrnFilter.FRNType].IntValue;
                    TzReportTree.ShowProperties(tree, FRNGuid, parentID, type, false, false, null, TzReportPrintFromSource.ReportListView); 
                }

            itemDocument = null;
        }

        // Создает копию фоновой картинки с нужным размером
        // для случаев, когда размер документа изменен
        // и фоновая картинка отображает неправильное состояние 
        private void CreateBackgroundImage()
        {
            Bitmap image = (Bitmap)this.BackgroundImage;

            Bitmap bitmap = new Bitmap(this.Width, this.Height);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(Color.White);
                string text = TzLocalization.CreateText(97106, "Drag reports for printing");

                RectangleF boundsText = new Rectangle(0, 0, this.Width, this.Height);
                graphics.DrawString(TzLocalization.CreateText(97106, "Drag reports for printing"),
                        drawFont, drawBrush, boundsText, drawFormat);
            }

            this.BackgroundImage = bitmap;
            if (image != null)
                image.Dispose();
        }



        /// <summary>
        /// The hint bitmap is sized to the control, so it is redrawn at the new size on every
        /// resize.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            CreateBackgroundImage();
            this.Invalidate();
        }

        /// <summary>
        /// Builds the first hint image once the window handle exists and the size is known.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            CreateBackgroundImage();
        }


        /// <summary>
        /// Отображает Properties на двойном щелчке мыши
        /// </summary>
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            if (this.readOnly)
                return;
            ListViewItem item = this.GetItemAt(e.X, e.Y);
            this.ShowProperties(item);


            base.OnMouseDoubleClick(e);
        }

        /// <summary>
        /// A single right-click opens the menu at the cursor only over an item tagged with a
        /// TzReportInfo.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right && e.Clicks == 1)
                {
                    ListViewItem item = this.GetItemAt(e.X, e.Y);
                    if (item != null && item.Tag is TzReportInfo)
                        this.ContextMenuStrip.Show(this, new Point(e.X, e.Y));
                }
            base.OnMouseDown(e);
        }

        /// <summary>
        /// Chooses the effect by data type. Tree nodes get Copy, and the preview appears only when
        /// the source allows exactly Move. List items get Move and a preview. Files get Link only
        /// if the list is non-empty and every path exists on disk.
        /// </summary>
        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            if (this.readOnly)
                return;

            if (drgevent.Data.GetDataPresent(typeof(TreeNode)))
            {
                drgevent.Effect = DragDropEffects.Copy;

                if (drgevent.AllowedEffect == DragDropEffects.Move)
                {
                    StartedDragTreeNode = true;

                    TreeNode node = (TreeNode)drgevent.Data.GetData(typeof(TreeNode));
                    dropObject = (TreeNode)node;

                    ListViewItem item = new ListViewItem();
                    item.Text = node.Text;
                    item.ImageIndex = 0;
                    item.Group = this.Groups[0];

                    // Drag coordinates are in screen space, so they are converted to client space;
                    // the 16,16 offset keeps the preview from sitting under the cursor.
                    Point p = this.PointToClient(new Point(drgevent.X, drgevent.Y));
                    p.Offset(16, 16);
                    dragListView.Location = p;

                    dragListView.Items.Clear();
                    dragListView.Items.Add (item);

                    dragListView.Visible = true;
                 }
            }
            else
                if (drgevent.Data.GetDataPresent(typeof(ListViewItem)))
            {
                drgevent.Effect = DragDropEffects.Move;

                ListViewItem srcItem = (ListViewItem)drgevent.Data.GetData(typeof(ListViewItem));
                ListViewItem item = new ListViewItem();
                item.Text = srcItem.Text;
                item.ImageIndex = 0;
                item.Group = this.Groups[0];

                Point p = this.PointToClient(new Point(drgevent.X, drgevent.Y));
                p.Offset(16, 16);
                dragListView.Location = p;

                dragListView.Items.Clear();
                dragListView.Items.Add(item);

                dragListView.Visible = true;
            }
            else
                if (drgevent.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    // Example: dropping two paths where the second is missing gives None, so the
                    // whole set is refused.
                    String[] files = (String[])drgevent.Data.GetData(DataFormats.FileDrop);

                    bool allowDrop = true;
                    foreach (String file in files)
                        if (File.Exists(file) == false)
                        {
                            allowDrop = false;
                            break;
                        }
                    if (allowDrop == true && files.Length > 0)
                        drgevent.Effect = DragDropEffects.Link;
                    else
                        drgevent.Effect = DragDropEffects.None;
                }

            base.OnDragEnter(drgevent);
        }

        /// <summary>
        /// In read-only mode this returns before the base call, so DragLeave listeners are not
        /// notified either.
        /// </summary>
        protected override void OnDragLeave(EventArgs e)
        {
            if (this.readOnly)
                return;
            base.OnDragLeave(e);

            dragListView.Visible = false;
        }

        /// <summary>
        /// Keeps the preview following the cursor. A list item may be dropped only while the cursor
        /// is over another item (Move); over empty space the effect is None, so a reorder cannot be
        /// dropped there.
        /// </summary>
        protected override void OnDragOver(DragEventArgs drgevent)
        {
            if (this.readOnly)
                return;

            if (drgevent.Data.GetDataPresent(typeof(TreeNode)))
            {
                drgevent.Effect = DragDropEffects.Copy;

                Point p = this.PointToClient(new Point(drgevent.X, drgevent.Y));
                p.Offset(16, 16);
                dragListView.Location = p;
            }
            else
                if (drgevent.Data.GetDataPresent(typeof(ListViewItem)))
            {
                Point p = this.PointToClient(new Point(drgevent.X, drgevent.Y));
                ListViewItem item = this.GetItemAt(p.X, p.Y);

                drgevent.Effect = item == null ? DragDropEffects.None : DragDropEffects.Move;

                p.Offset(16, 16);
                dragListView.Location = p;
            }
            else
                if (drgevent.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    String[] files = (String[])drgevent.Data.GetData(DataFormats.FileDrop);

                    bool allowDrop = true;
                    foreach (String file in files)
                        if (File.Exists(file) == false)
                        {
                            allowDrop = false;
                            break;
                        }
                    if (allowDrop == true && files.Length > 0)
                        drgevent.Effect = DragDropEffects.Link;
                    else
                        drgevent.Effect = DragDropEffects.None;
                }

            base.OnDragOver(drgevent);
        }
        // Метод возвращает вычисляет, должны ли свойства быть вставлены
        // до или после свойства, на котором отпущена мышь. Свойства могут 
        // перетаскиваться различными способами, согласно следующей схеме:
        // номера позиций: 0 - 0 - 1 - 0 - 2
        //                 1   2   3   3   4
        private int getIndexNodeInsertAt(int x, int y)
        {
            // maxTop ends up as the top of the last row. minLeft starts at 100, so only item X
            // positions below 100 can lower it.
            int maxTop = 0;
            int minLeft = 100;

            // 1. Определяем, сколько у нас свойств в 
            //    одну строчку, и сколько всего строчек
            foreach (ListViewItem lvi in this.Items)
            {
                if (lvi.Position.Y > maxTop)
                    maxTop = lvi.Position.Y;
                if (lvi.Position.X < minLeft)
                    minLeft = lvi.Position.X;
            }

            // 2. Выясняем, за какое свойство отпустили мышь. Если мышь
            //    отпущена не на свойстве, то вставляем в конец списка          
            System.Drawing.Point p = this.PointToClient(new Point(x, y));
            ListViewItem destinationItem = this.GetItemAt(p.X, p.Y);

            int newIndex = this.Items.Count;
            if (destinationItem != null)
            {
                // Мышь отпустили над свойством 
                newIndex = this.Items.IndexOf(destinationItem);
            }
            else
            {
                // Мышь отпустили не над свойством, определяем какие свойства
                // находятся слева и выше курсора на экране. Область слева и выше
                // мы переносим в начало списка
                ListViewItem leftItem = this.FindNearestItem(SearchDirectionHint.Left, p);
                ListViewItem upItem = this.FindNearestItem(SearchDirectionHint.Up, p);

                if (leftItem != null)
                {
                    //  Область справа и внизу мы переносим в конец списка. Нет смысла
                    // это проверять, если эти свойства на новой строчке
                    if (p.Y > maxTop && leftItem.Position.Y < maxTop)
                    { }
                    else {
                        if (leftItem.Position.Y <= p.Y)
                            newIndex = leftItem.Index + 1;
                        else
                        {
                            // Отноительно координат Х/Y это слева или сверху я уже вычислил,
                            // теперь надо определить, что это за элемент - верхний или самый левый.
                            // Кроме того, отпустили мышь не на свойстве, а правее свойства, 
                            // которое находится в конце строчки. В этом случае это
                            // правое свойство воспринимаем как вставляемое после него 
                            newIndex = leftItem.Index;
                        }
                    }
                }
                else
                {
                    // With no item to the left, the drop goes before the nearest item above,
                    // unless that item is on the last row and the cursor is at or right of
                    // minLeft; in that case it goes to the end.
                    if (upItem  != null)
                        if (!(upItem.Position.Y == maxTop && p.X >= minLeft))
                            newIndex = upItem.Index;
                }
            }
            return newIndex;
        }

        /// <summary>
        /// Handles three drops: tree nodes inserted at the computed position, an item moved within
        /// the list, and existing files inserted as path-tagged items. The preview is hidden
        /// afterwards in every case.
        /// </summary>
        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            if (this.readOnly)
                return;

            if (drgevent.Data.GetDataPresent(typeof(TreeNode)))
            {
                // Перетаскиваю ячейку с дерева
                TreeNode node = (TreeNode)drgevent.Data.GetData(typeof(TreeNode));
                List<Object> list  = new List<Object>();
                // Collects the reports under the dropped node, then inserts them all at the
                // position computed from the drop point.
                ProcessNode(node, list);

                int newIndex = getIndexNodeInsertAt(drgevent.X, drgevent.Y);
                AddReports(list, newIndex); 
                isHintVisible = false; 
                this.Invalidate();

                this.Focus();
            }
            else
                if (drgevent.Data.GetDataPresent(typeof(ListViewItem)))
            {
                // Перетаскиваю ячейку в списке свойств
                ListViewItem item = (ListViewItem)drgevent.Data.GetData(typeof(ListViewItem));
                
                // Example: with A,B,C,D, dragging A onto C gives destIndex 3 and the order
                // B,C,A,D. Dragging D onto B gives destIndex 1 and A,D,B,C. Dropping on empty
                // space leaves destIndex 0, which moves the item to the front.
                System.Drawing.Point p = this.PointToClient(new Point(drgevent.X, drgevent.Y));
                ListViewItem destinationItem = this.GetItemAt(p.X, p.Y);

                int srcIndex = Items.IndexOf(item);
                int destIndex = 0;
                if (destinationItem != null)
                {
                    destIndex = Items.IndexOf(destinationItem);
                    // When moving forward, the item lands after its target; the increment covers
                    // the slot the item leaves behind.
                    if (destIndex > srcIndex)
                        destIndex++;

                }        

                int count = Items.Count;
                ListViewItem[] itemList = new ListViewItem[count];
                List<ListViewItem> insertList = new List<ListViewItem>();
                // The items are copied to an array before Clear so their original positions remain
                // available while the new order is built.
                Items.CopyTo(itemList, 0);

                this.BeginUpdate();

                // The dragged item is skipped at srcIndex in both loops, so it appears only once,
                // at destIndex.
                for ( int i = 0; i < destIndex; i++)
                    if (i != srcIndex)
                    {
                        ListViewItem li = itemList[i];
                        li.Group = this.Groups[0];
                        li.Selected = false;
                        insertList.Add(li);
                    }
                
                item.Group = this.Groups[0];
                // Only the moved item is left selected; all others are deselected.
                item.Selected = true;
                insertList.Add(item);

                for (int i = destIndex; i < count; i++)
                    if (i != srcIndex)
                    {
                        ListViewItem li = itemList[i];
                        li.Group = this.Groups[0];
                        li.Selected = false;
                        insertList.Add(li);
                    }

                Items.Clear();   

                foreach (ListViewItem li in insertList)
                    li.Group = this.Groups[0];

                Items.AddRange (insertList.ToArray());

                this.EndUpdate();

                this.Focus();
            }
            else
                if (drgevent.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    // The position is computed while Items still holds the old list; before then
                    // takes the items ahead of that position.
                    int newIndex = getIndexNodeInsertAt(drgevent.X, drgevent.Y);

                    List<ListViewItem> before = new List<ListViewItem>();
                    int i = 0;
                    for (; i < newIndex && i < this.Items.Count; i++)        
                        before.Add(this.Items[i]);               
        
                    String[] files = (String[])drgevent.Data.GetData(DataFormats.FileDrop);

                    List<ListViewItem> after = new List<ListViewItem>();
                    // Only paths that exist become items, each tagged with its full path.
                    foreach (String file in files)
                        if (File.Exists(file))
                        {
                            ListViewItem item = new ListViewItem();
                            item.Text = Path.GetFileNameWithoutExtension(file);
                            item.ImageIndex = 0;
                            item.Group = this.Groups[0];

                            item.Tag = file;

                            after.Add(item);
                        }
                    // When no dropped path exists the list is unchanged and the hint flag is set
                    // to visible.
                    if (after.Count > 0)
                    {
                        foreach (ListViewItem item in after)
                            before.Add(item);
                        for (; i < this.Items.Count; i++)
                            before.Add(this.Items[i]);
                        this.BeginUpdate();

                        this.Items.Clear();   

                        foreach (ListViewItem item in before)
                            item.Group = this.Groups[0];
                        this.Items.AddRange(before.ToArray());

                        this.EndUpdate();
                        if (ItemsCountChanged != null)
                            ItemsCountChanged(this, EventArgs.Empty);
                    }
                    else
                        isHintVisible = true;
                }

            base.OnDragDrop(drgevent);

            dragListView.Visible = false;
        }

        /// <summary>
        /// A left-button drag starts a Move operation carrying the item itself. That ListViewItem
        /// is what OnDragEnter, OnDragOver and OnDragDrop recognize for reordering.
        /// </summary>
        protected override void OnItemDrag(ItemDragEventArgs e)
        {
            if (this.readOnly)
                return;

            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                ListViewItem item = e.Item as ListViewItem;
                this.DoDragDrop(item, System.Windows.Forms.DragDropEffects.Move);
            }

            base.OnItemDrag(e);
        }

        /// <summary>
        /// Handles Delete and Ctrl+A, then always passes the key on to the base class and returns
        /// its result.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (this.readOnly)
                return base.ProcessCmdKey(ref msg, keyData);

            switch(keyData)
            {
                case Keys.Delete:
                    if (this.SelectedIndices.Count > 0)
                    {
                        this.BeginUpdate();
                        // Removing the first selected item shrinks SelectedItems, so the loop runs
                        // until the selection is empty.
                        while (this.SelectedItems.Count > 0)
                            this.SelectedItems[0].Remove();
                        this.EndUpdate();
                        if (Items.Count == 0)
                        {
                            isHintVisible = true;
                            this.Invalidate();
                        }
                        if (ItemsCountChanged != null)
                            ItemsCountChanged(this, EventArgs.Empty);
                    }
                    break;
                case Keys.Control | Keys.A:
                    // Ctrl+A toggles: if not every item is selected, all are selected; if all
                    // already are, all are deselected. Example: 3 items with 3 selected gives
                    // select = false.
                    bool select = Items.Count != SelectedItems.Count;
                    this.BeginUpdate();
                    foreach ( ListViewItem item in Items)
                        item.Selected = select;
                    this.EndUpdate();
                    break;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Detaches from the static localization event when disposing, so this control stops
        /// receiving header refreshes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (disposing)
            {
                TzLocalization.EndLocalization -= new EventHandler(TzLocalization_EndLocalization);
            }
        }


        #region Menu Event Handlers

        /// <summary>
        /// Opens properties for the first selected item; the Opening handler enables this command
        /// only when exactly one item is selected.
        /// </summary>
        private void mi_Properties_Click(Object sender, EventArgs e)
        {
            if (SelectedItems.Count > 0)
            {
                this.ShowProperties (this.SelectedItems[0]);
            }
        }

        private void mi_Delete_Click(object sender, EventArgs e)
        {
            if (this.readOnly)
                return;
            // The selection is copied to an array first, because removing items while iterating
            // SelectedItems would change the collection being walked.
            ListViewItem[] items = new ListViewItem[this.SelectedItems.Count];

            this.SelectedItems.CopyTo(items, 0);

            this.BeginUpdate();

            foreach (ListViewItem item in items)
                this.Items.Remove(item);
            this.EndUpdate();
            // When the list becomes empty the hint comes back and the control repaints.
            if (Items.Count == 0)
            {
                isHintVisible = true;
                this.Invalidate();
            }
            if (ItemsCountChanged != null)
                ItemsCountChanged(this, EventArgs.Empty);
        }

        // Необходимо, чтобы меню было доступно только в том случае, 
        // когда выбран 1 печатный отчет 
        private void ContextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            mi_Properties.Enabled = this.SelectedItems.Count == 1 ;
            mi_Delete.Enabled = this.SelectedItems.Count > 0;
        }

        #endregion

        /// <summary>
        /// Re-reads the localized group header after a language change and repaints.
        /// </summary>
        private void TzLocalization_EndLocalization(object sender, EventArgs e)
        {
            this.Groups[0].Header = GetGroupName();
            this.Invalidate();
        }

        /// <summary>
        /// Runs for every save, but acts only while itemDocument is set during ShowProperties. It
        /// rebuilds the item's TzReportInfo from the first row of the "Report" table and updates
        /// the label from its trimmed "name" field.
        /// </summary>
        void Manager_OnSaveDocument(System.Data.DataSet ds)
        {
            if (itemDocument == null)
                return;

            DataTable table = ds.Tables["Report"];
            TzReportInfo info= new TzReportInfo();
            info.Import(table, table.Rows[0]);

            itemDocument.Tag = info;
            itemDocument.Text = info["name"].StringTrimValue;
        }
    }
}
