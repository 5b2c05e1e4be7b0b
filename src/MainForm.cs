/*
 * The main MDI window of a JSON config editor. It shows the current workspace folder as a file
 * tree and opens files in child forms: a plugin form when an enabled plugin claims the extension
 * and a form is returned, a JsonForm otherwise. Menu and toolbar commands are routed to the active
 * child. Shared state lives in Car.Glob (settings, workspaces, plugins, status strip);
 * MainForm_Shown fills it before ChangeWorkspace builds the tree and the plugin menu. EditedCheck,
 * UndoRedoCheck and ButtonsEnabledUpdate refresh button states after commands and child changes,
 * while a FileSystemWatcher rooted by FilesTreeBuild reacts to changes on disk.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using JsonConfigEditor.Properties;
using System.Xml.Linq;

namespace JsonConfigEditor
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Set in the constructor, so it refers to the most recently constructed MainForm and gives
        /// other code static access to the window.
        /// </summary>
        public static MainForm Instance { get; set; }

        public MainForm()
        {
            Instance = this;
            // Controls must exist before ButtonsEnabledUpdate reads their tags. With no child open
            // yet, every item tagged EditFormActive or JsonFormActive starts disabled.
            InitializeComponent();
            ButtonsEnabledUpdate();

            string version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();

            Text = "Json Config Editor v" + version;

            // The tree draws its node images from this list by key. The sorter keeps sibling nodes
            // ordered as BuildFolder adds them.
            ImageList imageList = new ImageList();
            imageList.Images.Add("folder", Resources.folder);
            imageList.Images.Add("file", Resources.document);
            filesTree.ImageList = imageList;
            filesTree.TreeViewNodeSorter = new FileTreeNodeSorter();

            // Both handlers write to Car.Glob.Status, which MainForm_Shown assigns before it first
            // calls Updater.Update.
            Updater.UpdateChecked += Updater_UpdateChecked;
            Updater.UpdateError += Updater_UpdateError;

            // Mono raises no MdiChildActivate when the last child closes, so a child removed from the
            // MDI client updates the buttons too.
            Controls.OfType<MdiClient>().First().ControlRemoved += MainForm_MdiChildActivate;
        }

        private readonly Font tagFont = new Font("Helvetica", 8, FontStyle.Bold);

        /// <summary>
        /// Функция, вызываемая после отображения главного окна 
        /// Проверяет наличие обновления, загружает плагины, регистрирует меню для загруженных плагмнов, загружает кофигурацию проекта,
        /// добавляет существующие файлы проекта в список
        /// </summary>
        private void MainForm_Shown(object sender, EventArgs e)
        {
            // Items[1] of this strip is toolStripStatusLabel, because the progress bar is at index
            // 0. Every status message in this form goes to that slot.
            Car.Glob.Status = statusStrip;
            #region PLUGIN
            try
            {
                // Only ReflectionTypeLoadException is caught and shown here. Any other exception
                // from loading plugins leaves this handler before the workspace is set up.
                Car.Glob.Plugins.LoadPlugins();
            }
            catch (ReflectionTypeLoadException ex)
            {
                MessageBox.Show(this, ex.Message, "не удалось загрузить плагин");
            }
            #endregion

            // On first run a temporary "default" workspace rooted at the application folder is
            // created and selected, so the dialog has an entry to edit.
            if (Car.Glob.Set.WorkSpaces.Count == 0)
            {
                Car.Glob.Set.WorkSpaces.Add("default", new WorkSpace() { Name = "default", ConfigJsonPath = Car.Glob.AppRunPath });
                Car.Glob.Set.WSpace = "default";
                Car.Glob.Status.Items[1].Text = "Создание первого воркспейса";
                EditWorkspaceForm cwf = new EditWorkspaceForm(Car.Glob.Set.WorkSpaces["default"]);
                if (cwf.ShowDialog(this)==DialogResult.OK)
                {
                    // The temporary key is removed before the edited workspace is added under its
                    // chosen name. This keeps Add from colliding when the user keeps the name
                    // "default". On Cancel the temporary entry stays and is used as is.
                    Car.Glob.Set.WSpace = cwf.WS.Name;
                    Car.Glob.Set.WorkSpaces.Remove("default");
                    Car.Glob.Set.WorkSpaces.Add(cwf.WS.Name, cwf.WS);
                    Car.Glob.Set.SaveSettings();
                    ChangeWorkspace();
                }
            }

            // Runs on every start, including after the first-run branch already called it on OK.
            // Each call begins by clearing the file tree and the plugin menu items.
            ChangeWorkspace();

            #region UPDATE
            Car.Glob.Status.Items[1].Text = "Проверка обновления";
            Cursor = Cursors.WaitCursor;
            // DoEvents lets the status text and wait cursor paint before Updater.Update runs on
            // this thread. The cursor is restored whether the update succeeds or throws.
            Application.DoEvents();
            try
            {
                Updater.Update(this);
            }
            catch
            {
                MessageBox.Show(this, "Не удалось скачать обновление. Проверьте соединение с интернетом", "Ошибка подключения");
            }
            Cursor = Cursors.Default;
            #endregion
        }

        /// <summary>
        /// Обработка смены воркспейса
        /// </summary>
        public void ChangeWorkspace()
        {
            // The Instruments menu starts with two designer items, the update entry and a
            // separator. Anything after index 2 was added for plugins and is dropped before
            // re-registering. For example, five items become two after three RemoveAt(2) calls.
            filesTree.Nodes.Clear();
            while (instrumentsMenuItem.DropDownItems.Count>2)
            {
                instrumentsMenuItem.DropDownItems.RemoveAt(2);
            }
            // Both steps share one try. An exception from FilesTreeBuild, for example for a
            // missing workspace folder, also skips RegisterPlugins, and its message is shown to
            // the user.
            try
            {
                // Both steps share one try. An exception from FilesTreeBuild therefore also skips
                // RegisterPlugins, and only its message reaches the user.
                FilesTreeBuild(Car.Glob.Set.WS.ConfigJsonPath);
                Car.Glob.Plugins.RegisterPlugins(Car.Glob.Set.WS.Plugins, Car.Glob.Set.WS.PluginsSettings, instrumentsMenuItem);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Ошибка смены воркспейса");
            }
        }

        /// <summary>
        /// Обработка события ошибки загрузки обновления
        /// </summary>
        private void Updater_UpdateError(object sender, EventArgs e)
        {
            Car.Glob.Status.Items[1].Text = "Не удалось скачать обновление. Проверьте соединение с интернетом, либо опробуйте скачать обновение самостоятельно с https://updates.example/jsonconfigeditor";
        }

        /// <summary>
        /// Обработка события окончания проверки обновления
        /// </summary>
        private void Updater_UpdateChecked(object sender, EventArgs e)
        {
            Car.Glob.Status.Items[1].Text = "Готово";
        }

        /// <summary>
        /// Обработка создания нового файла
        /// </summary>
        private void NewFile(object sender, EventArgs e)
        {
            // The child is tied to the empty toolStrip1 of this window. Subscribing JSONChanged
            // makes the structure tree follow it. EditedCheck runs after Show, so the save buttons
            // reflect the new active child.
            JsonForm childForm = new JsonForm(this.toolStrip1, "NewFile", true);
            childForm.JSONChanged += cf_JSONChanged;
            childForm.MdiParent = this;
            childForm.Show();
            EditedCheck();
        }

        /// <summary>
        /// Установка состояния вкл/выкл для всех кнопок в главном окне, зависящих от текущей дочерней формы
        /// </summary>
        private void ButtonsEnabledUpdate()
        {
            // Only toolStrip3 and the main menu are walked. toolStrip1 items are left as they are.
            foreach (ToolStripItem item in toolStrip3.Items)
            {
                ButtonEnabledUpdate(item);
            }
            foreach (ToolStripMenuItem item in mainMenu.Items)
            {
                MenuItemEnabledUpdateInTree(item);
            }
        }

        /// <summary>
        /// Установка состояния вкл/выкл для кнопки в главном окне, зависящей от текущей дочерней формы
        /// </summary>
        private void ButtonEnabledUpdate(ToolStripItem item)
        {
            // Items without a Tag are not touched here. Save, undo and redo get their state from
            // EditedCheck and UndoRedoCheck instead.
            if (item.Tag != null)
            {
                if (item.Tag.GetType() == typeof(string))
                {
                    // The designer stores the tag as JSON text, for example
                    // {"enabled":"JsonFormActive"}. It is parsed on the first pass and replaced by
                    // the ToolStripTag object, so later calls skip parsing.
                    item.Tag = ToolStripTag.Parse((string)item.Tag);
                }
                if (item.Tag.GetType() == typeof(ToolStripTag))
                {
                    ToolStripTag tag = (ToolStripTag)item.Tag;
                    if (tag.Enabled == ToolStripTag.ToolStripTagEnabled.True)
                    {
                        item.Enabled = true;
                    }
                    else
                    if (tag.Enabled == ToolStripTag.ToolStripTagEnabled.False)
                    {
                        item.Enabled = false;
                    }
                    else
                    if (tag.Enabled == ToolStripTag.ToolStripTagEnabled.EditFormActive)
                    {
                        // EditFormActive enables the item whenever any MDI child is active,
                        // whatever its type.
                        if (ActiveMdiChild == null)
                        {
                            item.Enabled = false;
                        }
                        else
                        {
                            item.Enabled = true;
                        }
                    }
                    if (tag.Enabled == ToolStripTag.ToolStripTagEnabled.JsonFormActive)
                    {
                        if (ActiveMdiChild == null)
                        {
                            item.Enabled = false;
                        }
                        else
                        {
                            // JsonFormActive needs an active child whose type is JsonForm or
                            // derives from it. A plugin child that is not a JsonForm disables the
                            // item.
                            if (typeof(JsonForm).IsAssignableFrom(ActiveMdiChild.GetType()))
                            {
                                item.Enabled = true;
                            }
                            else
                            {
                                item.Enabled = false;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Установка состояния вкл/выкл для кнопки в главном меню, зависящей от текущей дочерней формы
        /// </summary>
        private void MenuItemEnabledUpdateInTree(ToolStripMenuItem item)
        {
            // Separators and other non-menu drop-down items are skipped. Nested submenus are
            // handled by recursion to any depth.
            ButtonEnabledUpdate(item);
            foreach (ToolStripItem subitem in item.DropDownItems)
            {
                if (typeof(ToolStripMenuItem).IsAssignableFrom(subitem.GetType()))
                {
                    MenuItemEnabledUpdateInTree((ToolStripMenuItem)subitem);
                }
            }
        }

        /// <summary>
        /// Обработка открытия файла
        /// </summary>
        private void OpenFile(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.InitialDirectory = Car.Glob.Set.WS.ConfigJsonPath;
            // The filter lists JSON first, then one entry per mask of each enabled plugin
            // (dictionary value true), then all files. For example, a mask "xml" adds
            // "XML|*.xml|".
            string filter = "JSON|*.json|";
            foreach (var ext in Car.Glob.Plugins.GetMasks(Car.Glob.Set.WS.Plugins.Where((plug) => plug.Value).Select((plug) => plug.Key)))
            {
                filter += string.Format("{0}|*.{1}|", ext.ToUpper(), ext);
            }
            filter += "All files|*.*";
            openFileDialog.Filter = filter;
            openFileDialog.FilterIndex = 0;
            if (openFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                FileOpen(openFileDialog.FileName);
            }
        }

        /// <summary>
        /// Обработка сохранения файла
        /// </summary>
        private void SaveFile(object sender, EventArgs e)
        {
            // Every MDI child is expected to implement ISaveableForm, otherwise this cast throws.
            // An unedited form is not written.
            ISaveableForm eForm = (ISaveableForm)ActiveMdiChild;
            if (eForm.Edited)
            {
                // A form with WasOpen false goes through the Save As dialog instead of Save.
                if (eForm.WasOpen == false)
                {
                    SaveFileAs(null, null);
                }
                else
                {
                    eForm.Save();
                }
            }
            EditedCheck();
        }

        /// <summary>
        /// Обработка сохранения файла как..., т.е. не по умолчанию, а под другим именем и/или в другую папку
        /// </summary>
        private void SaveFileAs(object sender, EventArgs e)
        {
            // Only a child whose type is exactly JsonForm is handled; for any other child this
            // does nothing.
            if (ActiveMdiChild.GetType() == typeof(JsonForm))
            {
                JsonForm activeChildForm = (JsonForm)ActiveMdiChild;
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                // The dialog opens in the folder of the file the form is bound to.
                saveFileDialog.InitialDirectory = activeChildForm.File.Path;
                string filter = "JSON|*.json|";
                foreach (var ext in Car.Glob.Plugins.GetMasks(Car.Glob.Set.WS.Plugins.Where((plug) => plug.Value).Select((plug) => plug.Key)))
                {
                    filter += string.Format("{0}|*.{1}|", ext.ToUpper(), ext);
                }
                filter += "All files|*.*";
                saveFileDialog.Filter = filter;
                saveFileDialog.FilterIndex = 0;
                if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
                {
                    activeChildForm.SaveFileAs(saveFileDialog.FileName);
                }
                // Runs whether or not the dialog was accepted, so the buttons match the form's
                // state either way.
                EditedCheck();
            }
        }

        /// <summary>
        /// Сохранение всех открытых файлов без вопросов.
        /// </summary>
        public void SaveAllFiles(object sender, EventArgs e)
        {
            // The Edited flag is not checked here. Every child with WasOpen true is saved, and
            // forms never opened from or saved to a file are skipped.
            foreach (Form f in MdiChildren)
            {
                ISaveableForm eForm = (ISaveableForm)f;
                if (eForm.WasOpen)
                {
                    eForm.Save();
                }
            }
            EditedCheck();
        }

        /// <summary>
        /// Закрытие всех открытых файлов.
        /// </summary>
        private void CloseAllFiles(object sender, EventArgs e)
        {
            // MdiChildren returns an array, so closing forms inside the loop does not disturb the
            // iteration.
            foreach (Form f in MdiChildren)
            {
                ISaveableForm eForm = (ISaveableForm)f;
                eForm.Close();
            }
            EditedCheck();
        }

        /// <summary>
        /// Обработка открытия формы настроек
        /// </summary>
        private void Settings(object sender, EventArgs e)
        {
            SettingsForm sf = new SettingsForm();
            sf.ShowDialog(this);
        }

        /// <summary>
        /// Закрытие программы
        /// </summary>
        private void Exit(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Обработка отката изменений
        /// </summary>
        private void Undo(object sender, EventArgs e)
        {
            // CanUndo is read through ISaveableForm, but the undo itself goes through the JsonForm
            // cast. UndoRedoCheck then refreshes the undo and redo buttons.
            if (((ISaveableForm)ActiveMdiChild).CanUndo)
            {
                ((JsonForm)ActiveMdiChild).Undo();
            }
            UndoRedoCheck();
        }
        
        /// <summary>
        /// Обработка повтора изменений
        /// </summary>
        private void Redo(object sender, EventArgs e)
        {
            // Mirrors Undo: CanRedo is read through the interface, then the JsonForm cast performs
            // the redo.
            if (((ISaveableForm)ActiveMdiChild).CanRedo)
            {
                ((JsonForm)ActiveMdiChild).Redo();
            }
            UndoRedoCheck();
        }

        /// <summary>
        /// Обработка вырезания выделенной части
        /// </summary>
        private void Cut(object sender, EventArgs e)
        {
            // Like the handlers that follow, this acts only when the active child's type is
            // exactly JsonForm. The matching buttons carry JsonFormActive tags, so
            // ButtonEnabledUpdate also controls when they can be clicked.
            if (ActiveMdiChild.GetType() == typeof(JsonForm))
            {
                ((JsonForm)ActiveMdiChild).Cut();
            }
        }

        /// <summary>
        /// Обработка копирования выделенной части
        /// </summary>
        private void Copy(object sender, EventArgs e)
        {
            if (ActiveMdiChild.GetType() == typeof(JsonForm))
            {
                ((JsonForm)ActiveMdiChild).Copy();
            }
        }

        /// <summary>
        /// Обработка вставки в место курсора текста из буфера обмена
        /// </summary>
        private void Paste(object sender, EventArgs e)
        {
            if (ActiveMdiChild.GetType() == typeof(JsonForm))
            {
                ((JsonForm)ActiveMdiChild).Paste();
            }
        }

        /// <summary>
        /// Обработка удаления выделенной области
        /// </summary>
        private void Delete(object sender, EventArgs e)
        {
            if (ActiveMdiChild.GetType() == typeof(JsonForm))
            {
                ((JsonForm)ActiveMdiChild).Delete();
            }
        }

        /// <summary>
        /// Обработка запроса поиска, выводит всплывающее окно поиска в текущей дочерней форме
        /// </summary>
        private void Find(object sender, EventArgs e)
        {
            if (ActiveMdiChild.GetType() == typeof(JsonForm))
            {
                ((JsonForm)ActiveMdiChild).Find();
            }
        }

        /// <summary>
        /// Обработка запроса поиска с заменой, выводит всплывающее окно поиска с заменой в текущей дочерней форме
        /// </summary>
        private void FindReplace(object sender, EventArgs e)
        {
            if (ActiveMdiChild.GetType() == typeof(JsonForm))
            {
                ((JsonForm)ActiveMdiChild).FindReplace();
            }
        }

        /// <summary>
        /// Обработка уменьшения отступа для выделенного текста
        /// </summary>
        private void IndentDecrease(object sender, EventArgs e)
        {
            if (ActiveMdiChild.GetType() == typeof(JsonForm))
            {
                ((JsonForm)ActiveMdiChild).IndentDecrease();
            }
        }
        
        /// <summary>
        /// Обработка увеличения отступа для выделенного текста
        /// </summary>
        private void IndentIncrease(object sender, EventArgs e)
        {
            if (ActiveMdiChild.GetType() == typeof(JsonForm))
            {
                ((JsonForm)ActiveMdiChild).IndentIncrease();
            }
        }

        /// <summary>
        /// Обработка автоматического форматирования выделенного текста
        /// </summary>
        private void AutoIndent(object sender, EventArgs e)
        {
            if (ActiveMdiChild.GetType() == typeof(JsonForm))
            {
                ((JsonForm)ActiveMdiChild).AutoIndent();
            }
        }

        /// <summary>
        /// Обработка запроса форматирования выделенного текста под JSON в амтивной дочерней форме
        /// </summary>
        private void autoJsonFormatToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild.GetType() == typeof(JsonForm))
            {
                ((JsonForm)ActiveMdiChild).AutoFormat();
            }
        }

        /// <summary>
        /// Обработка запроса загрузки обновления
        /// </summary>
        private void CheckUpdate(object sender, EventArgs e)
        {
            // Same sequence as the startup check in MainForm_Shown: status text, wait cursor,
            // DoEvents, then a synchronous Updater.Update. Any failure is reported as a connection
            // error.
            Car.Glob.Status.Items[1].Text = "Проверка обновления";
            Cursor = Cursors.WaitCursor;
            Application.DoEvents();
            try
            {
                Updater.Update(this);
            }
            catch
            {
                MessageBox.Show(this, "Не удалось скачать обновление. Проверьте соединение с интернетом", "Ошибка подключения");
            }
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Обработка изменения данных в дочерней форме.
        /// Перестраивает дерево текущих и зарегистрированных в файле тегов
        /// </summary>
        private void cf_JSONChanged(object sender, EventArgs e)
        {
            // A TreeNode can belong to only one tree at a time, so the old content is cleared
            // before the sender's JsonNode is added again. The tree always shows the form that
            // raised JSONChanged last.
            structTree.Nodes.Clear();
            structTree.Nodes.Add(((JsonForm)sender).JsonNode);
        }

        /// <summary>
        /// Обработка запроса вывода дерева структуры файла
        /// </summary>
        private void structToolStripButton_Click(object sender, EventArgs e)
        {
            // Both trees sit in panel1 and only one is visible. The two toggle buttons keep their
            // Checked state in step with the visible tree.
            structTree.Visible = true;
            filesTree.Visible = false;
            structToolStripButton.Checked = true;
            filesToolStripButton.Checked = false;
        }

        /// <summary>
        /// Обработка запроса вывода дерева файлов проекта под текущим воркспейсом
        /// </summary>
        private void filesToolStripButton_Click(object sender, EventArgs e)
        {
            filesTree.Visible = true;
            structTree.Visible = false;
            filesToolStripButton.Checked = true;
            structToolStripButton.Checked = false;
        }

        #region file manager
        /// <summary>
        /// Генерация дерева файлов в туле "Проект"
        /// </summary>
        private void FilesTreeBuild(string rootPath)
        {
            // Rebuilding discards all existing nodes, so only the root is expanded afterwards.
            filesTree.Nodes.Clear();
            FileTreeNode root = new FileTreeNode(rootPath, false);
            filesTree.Nodes.Add(root);
            BuildFolder(root);
            root.Expand();
            // The watcher is re-rooted only after the tree is built. If the folder is missing,
            // Directory.GetDirectories in BuildFolder throws first and the watcher keeps its old
            // path.
            fileSystemWatcher.Path = rootPath;
        }

        /// <summary>
        /// Проверка наличия узла с указанным именем в канционнарии узлов дерева
        /// </summary>
        private bool ContainsNodeByKey(TreeNodeCollection nodes, string name)
        {
            // Compares ObjectName only, one level deep. Each node in the collection must be a
            // FileTreeNode, or the foreach cast throws.
            foreach (FileTreeNode item in nodes)
            {
                if (item.ObjectName == name)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Выбор узла с указанным именем из коллекции узлов дерева 
        /// </summary>
        private FileTreeNode GetFileTreeNodeByKey(TreeNodeCollection nodes, string name)
        {
            foreach (FileTreeNode item in nodes)
            {
                if (item.ObjectName == name)
                    return item;
            }
            return null;
        }

        /// <summary>
        /// Рекурсивный выбор узла с указанным путем из коллекции узлов дерева 
        /// </summary>
        private FileTreeNode GetFileTreeNodeByPath(TreeNodeCollection nodes, string path)
        {
            // Depth-first, pre-order search on FullObjectPath. It returns the first match, or null
            // if no node in the whole subtree matches.
            FileTreeNode tmp;
            foreach (FileTreeNode item in nodes)
            {
                if (item.FullObjectPath == path)
                    return item;
                tmp = GetFileTreeNodeByPath(item.Nodes, path);
                if (tmp != null)
                    return tmp;
            }
            return null;
        }

        /// <summary>
        /// Рекурсивное заполнение дерева файлами проекта под текущим воркспейсом 
        /// </summary>
        private void BuildFolder(FileTreeNode root)
        {
            if (root != null)
            {
                FileTreeNode node;
                // Subfolders are added and filled recursively before the files of this folder.
                // Reusing a node with the same ObjectName keeps the tree free of duplicates.
                foreach (string folder in Directory.GetDirectories(root.FullObjectPath))
                {
                    node = new FileTreeNode(folder, false);
                    if (ContainsNodeByKey(root.Nodes, node.ObjectName))
                    {
                        node = GetFileTreeNodeByKey(root.Nodes, node.ObjectName);
                    }
                    else
                    {
                        root.Nodes.Add(node);
                    }
                    BuildFolder(node);
                }
                // JSON files are listed first, then files matching each enabled plugin mask as "*"
                // + mask. For example, a mask "xml" searches "*xml".
                List<string> filelist = new List<string>(Directory.GetFiles(root.FullObjectPath, "*.json", SearchOption.TopDirectoryOnly));
                foreach (string mask in Car.Glob.Plugins.GetMasks(Car.Glob.Set.WS.Plugins.Where((plug)=>plug.Value).Select((plug)=>plug.Key)))
                {
                    filelist.AddRange(Directory.GetFiles(root.FullObjectPath, "*" + mask, SearchOption.TopDirectoryOnly));
                }
                foreach (string file in filelist)
                {
                    node = new FileTreeNode(file, true);
                    // A file can match more than one pattern. With a mask "json", for example,
                    // every JSON file is listed twice, and this check keeps a single node for it.
                    if (ContainsNodeByKey(root.Nodes, node.ObjectName))
                    {
                        node = GetFileTreeNodeByKey(root.Nodes, node.ObjectName);
                    }
                    else
                    {
                        root.Nodes.Add(node);
                    }
                }
            }
        }

        #endregion
        /// <summary>
        /// Обработка события даблклика на узле дерева файлов
        /// </summary>
        private void filesTree_DoubleClick(object sender, EventArgs e)
        {
            FileTreeNode node = (FileTreeNode)filesTree.SelectedNode;
            if (node != null)
            {
                // Double-clicking a folder does nothing.
                if (node.IsFile)
                {
                    string fullfilename = node.FullObjectPath;

                    // Only JsonForm children are searched, comparing exact path strings. A file
                    // already open in one of them is focused instead of being opened a second
                    // time.
                    foreach (JsonForm f in MdiChildren.Where(c => c.GetType() == typeof(JsonForm)))
                    {
                        if (f.File.FullPath == fullfilename)
                        {
                            f.Focus();
                            return;
                        }
                    }
                    FileOpen(fullfilename);
                }
            }
        }

        /// <summary>
        /// Функция открытия файла. Проверяет на плагины. В случае отсутствия плагиан для данного файла открывает его как JSON.
        /// </summary>
        private void FileOpen(string path,bool json=false)
        {
            // The extension is taken without its dot, so "a/b.xml" gives "xml". Contains compares
            // with default string equality, so the case must match the mask exactly.
            string fileext = Path.GetExtension(path).TrimStart('.');
            // Passing json = true skips plugin lookup entirely. This is how the context-menu entry
            // forces the JSON editor.
            if (!json)
            {
                if (Car.Glob.Plugins.GetMasks(Car.Glob.Set.WS.Plugins.Where((plug) => plug.Value).Select((plug) => plug.Key)).Contains(fileext))
                {
                    TemplateForm frm = Car.Glob.Plugins.GetForm(path);
                    // If the plugin returns no form, the file falls through and opens as JSON.
                    if (frm != null)
                    {
                        frm.MdiParent = this;
                        frm.Show();
                        return;
                    }
                }
            }
            JsonFileOpen(path);
        }

        /// <summary>
        /// Открытие файла под JSON
        /// </summary>
        private void JsonFileOpen(string path)
        {
            // No EditedCheck is called here. Showing the child raises MdiChildActivate, which
            // refreshes the buttons.
            JsonForm childForm = new JsonForm(this.toolStrip1, path);
            childForm.JSONChanged += cf_JSONChanged;
            childForm.MdiParent = this;
            childForm.Show();
        }

        /// <summary>
        /// Обработка события, вызываемого системой при изменении файла в папке воркспейса. Генерирует диалоги и запросы пользоватею, при необходимости обновления дерева файлов проекта.
        /// </summary>
        private void fileSystemWatcher_Changed(object sender, FileSystemEventArgs e)
        {
            DialogResult dlogRes;
            // The designer sets SynchronizingObject to this form, so this handler runs on the UI
            // thread and can show dialogs and rebuild the tree directly.
            switch (e.ChangeType)
            {
                case WatcherChangeTypes.Created:
                    // Any creation anywhere under the root rebuilds the whole tree, which
                    // collapses all folders except the root.
                    FilesTreeBuild(Car.Glob.Set.WS.ConfigJsonPath);
                    break;
                case WatcherChangeTypes.Changed:
                    foreach (JsonForm f in MdiChildren.Where(c => c.GetType() == typeof(JsonForm)))
                    {
                        if (f.File.FullPath == e.FullPath)
                        {
                            // Only an open JsonForm for that exact path whose CheckText returns
                            // false prompts the user. The wording warns about losing edits when
                            // the form is Edited. Answering Yes reloads the file through OpenFile.
                            if (!f.CheckText())
                            {
                                if (f.Edited)
                                {
                                    dlogRes = MessageBox.Show(this, "Файл \r\n" + e.FullPath + "\r\nбыл изменен вне редактора.\r\nВы хотите перезагрузить его и потерять все изменения, сделанные в редакторе?", "Файл был изменен", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                                }
                                else
                                {
                                    dlogRes = MessageBox.Show(this, "Файл \r\n" + e.FullPath + "\r\nбыл изменен вне редактора.\r\nВы хотите перезагрузить его?", "Файл был изменен", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                                }
                                if (dlogRes == DialogResult.Yes)
                                {
                                    f.OpenFile(e.FullPath);
                                }
                            }
                        }
                    }
                    break;
                case WatcherChangeTypes.Deleted:
                    foreach (JsonForm f in MdiChildren.Where(c => c.GetType() == typeof(JsonForm)))
                    {
                        if (f.File.FullPath == e.FullPath)
                        {
                            // File.Exists is checked again before asking, so the prompt appears
                            // only if the file is really gone. Answering No closes the form, and
                            // the tree is rebuilt afterwards in every case.
                            if (File.Exists(f.File.FullPath) == false)
                            {
                                if (MessageBox.Show(this, string.Format("Файл \r\n{0}\r\nбыл удален.\r\nВы хотите оставить его открытым в редакторе?", e.FullPath), "Файл был изменен", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                                {
                                    f.Close();
                                }
                            }
                        }
                    }
                    FilesTreeBuild(Car.Glob.Set.WS.ConfigJsonPath);
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// Обработка события переименования файла. Генерирует окна и запросы в соответствии с выбранным форматом.
        /// </summary>
        private void fileSystemWatcher_Renamed(object sender, RenamedEventArgs e)
        {
            // The renamed node is updated in place rather than rebuilding the tree. Paths the tree
            // does not show, such as files outside its patterns, give null and are skipped.
            FileTreeNode renamenode = GetFileTreeNodeByPath(filesTree.Nodes, e.OldFullPath);
            if (renamenode != null)
            {
                renamenode.RenamePath(e.FullPath);
            }
            foreach (JsonForm f in MdiChildren.Where(c => c.GetType() == typeof(JsonForm)))
            {
                if (f.File.FullPath == e.OldFullPath)
                {
                    // Yes keeps the form open on its old path. No closes it and, when the tree
                    // held the renamed file, opens the node's path again through FileOpen, so
                    // plugin routing applies.
                    if (MessageBox.Show(this, string.Format("Файл \r\n{0}\r\nбыл переименован.\r\nВы хотите оставить его открытым в редакторе? Если вы нажмете \"Нет\", файл будет переоткрыт с новым именем. Текущие изменения сохранены не будут.", e.OldFullPath), "Файл был изменен", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                    {
                        f.Close();
                        if (renamenode != null && renamenode.IsFile)
                        {
                            FileOpen(renamenode.FullObjectPath);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Обработка выбора узла в панели структуры. Вызывает выделение выбранной структуры в дочерней форме
        /// </summary>
        private void structTree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Only left clicks on JSONTreeNode entries are handled. The clicked node carries its
            // owning form and value, so selection is forwarded to that form even if it is not the
            // active child.
            if (e.Button == MouseButtons.Left)
            {
                if (e.Node.GetType() == typeof(JSONTreeNode))
                {
                    ((JSONTreeNode)e.Node).Form.jsonTreeNodeSelected(((JSONTreeNode)e.Node).JValue);
                }
            }
        }


        /// <summary>
        /// Обработка активации дочерней формы. Обновляет состояние кнопок главного окна
        /// </summary>
        private void MainForm_MdiChildActivate(object sender, EventArgs e)
        {
            // Also wired to the MDI client's ControlRemoved in the constructor, so closing the
            // last child resets the buttons too.
            EditedCheck();
            UndoRedoCheck();
            ButtonsEnabledUpdate();
        }

        /// <summary>
        /// Создает дочернюю форму указанного типа. 
        /// </summary>
        public TemplateForm MakeNewChildForm(Type formType, string text)
        {
            // Types that do not derive from TemplateForm give null. A derived type needs a public
            // constructor taking a ToolStrip and a string, or CreateInstance throws. The new child
            // is not subscribed to JSONChanged.
            if (typeof(TemplateForm).IsAssignableFrom(formType))
            {
                TemplateForm child = Activator.CreateInstance(formType, new object[] { toolStrip1, text }) as TemplateForm;
                child.MdiParent = this;
                child.Show();
                return child;
            }
            return null;
        }

        /// <summary>
        /// Проверка дочерних форм на наличие изменений, включение и отключение кнопок сохранения.
        /// </summary>
        public void EditedCheck()
        {
            // Save is enabled only for an Edited active child. Save All is enabled when any child
            // is Edited. For example, with a clean active child and an edited background child,
            // Save is off and Save All is on.
            if (ActiveMdiChild != null)
            {
                if (((ISaveableForm)ActiveMdiChild).Edited)
                {
                    saveMenuItem.Enabled = true;
                    saveStripButton.Enabled = true;
                }
                else
                {
                    saveMenuItem.Enabled = false;
                    saveStripButton.Enabled = false;
                }
            }
            else
            {
                saveMenuItem.Enabled = false;
                saveStripButton.Enabled = false;
            }

            bool saveall = false;
            foreach (Form f in MdiChildren)
            {
                ISaveableForm eForm = (ISaveableForm)f;
                if (eForm.Edited)
                {
                    saveall = true;
                    break;
                }
            }
            if (saveall)
            {
                saveAllMenuItem.Enabled = true;
                saveAllStripButton.Enabled = true;
            }
            else
            {
                saveAllMenuItem.Enabled = false;
                saveAllStripButton.Enabled = false;
            }
            // Undo and redo are refreshed on every edit check too, because the same edit can
            // change both states.
            UndoRedoCheck();
        }

        /// <summary>
        /// Проверка возможности отката и повтора для дочерней формы.
        /// </summary>
        public void UndoRedoCheck()
        {
            // With no active child, both undo and redo are disabled on the menu and the toolbar.
            if (ActiveMdiChild != null)
            {
                if (((ISaveableForm)ActiveMdiChild).CanUndo)
                {
                    undoMenuItem.Enabled = true;
                    undoStripButton.Enabled = true;
                }
                else
                {
                    undoMenuItem.Enabled = false;
                    undoStripButton.Enabled = false;
                }
                if (((ISaveableForm)ActiveMdiChild).CanRedo)
                {
                    redoMenuItem.Enabled = true;
                    redoStripButton.Enabled = true;
                }
                else
                {
                    redoMenuItem.Enabled = false;
                    redoStripButton.Enabled = false;
                }
            }
            else
            {
                undoMenuItem.Enabled = false;
                undoStripButton.Enabled = false;
                redoMenuItem.Enabled = false;
                redoStripButton.Enabled = false;
            }
        }

        /// <summary>
        /// Отладка. Перестроение файла в JSON с определенной структурой.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            // Each top-level value of the active document must be an object. For an entry "a", o2
            // gets "a" with name "a::name", description "a::description" and all other keys of the
            // original. o3 gets "a" with name "a_name" and description "a_description". The
            // original name and description values are dropped.
            var o1 = ((JsonForm)ActiveMdiChild).JsonValue;
            var o2 = new PNetJson.JSONValue(PNetJson.JSONValueType.Object);
            var o3 = new PNetJson.JSONValue(PNetJson.JSONValueType.Object);
            foreach (var element in o1.Obj)
            {
                o2.Obj.Add(element.Key,new PNetJson.JSONValue(PNetJson.JSONValueType.Object));
                o2.Obj[element.Key].Obj.Add("name", element.Key+"::name");
                o2.Obj[element.Key].Obj.Add("description", element.Key + "::description");
                
                o3.Obj.Add(element.Key, new PNetJson.JSONValue(PNetJson.JSONValueType.Object));
                o3.Obj[element.Key].Obj.Add("name", element.Key + "_name");
                o3.Obj[element.Key].Obj.Add("description", element.Key + "_description");
                foreach (var item in element.Value.Obj)
                {
                    if (item.Key!="name" && item.Key != "description")
                    o2.Obj[element.Key].Obj.Add(item.Key, item.Value);
                    
                }
                
            }
            ((JsonForm)ActiveMdiChild).SetJText(o2.ToString());
            // The active form receives o2, and a new child named "locale" is created to hold o3.
            JsonForm childForm = new JsonForm(this.toolStrip1, "locale", true);
            childForm.JSONChanged += cf_JSONChanged;
            childForm.MdiParent = this;
            childForm.Show();
            childForm.SetJText(o3.ToString());
            EditedCheck();
        }

        /// <summary>
        /// Обработка события закрытия главного окна. Охраняет настройки в файл настроек пользователя.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Settings are written on every close request; e.Cancel is not read here.
            Car.Glob.Set.SaveSettings();
        }

        /// <summary>
        /// Обработка вывода окна информации о проекте
        /// </summary>
        private void aboutMenuItem_Click(object sender, EventArgs e)
        {
            About frm = new About();
            frm.ShowDialog(this);
        }

        /// <summary>
        /// Обработка кликав на узле дерева файлов проекта. Правый клик - вывод контекстного меню на выбранном узле.
        /// </summary>
        private void filesTree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // The clicked node is selected as the menu opens, so
                // openAsJsonToolStripMenuItem_Click reads it from SelectedNode. This also happens
                // for folder nodes, which that handler ignores.
                fileNodeContextMenu.Show(Cursor.Position);
                filesTree.SelectedNode = e.Node;
            }
        }

        /// <summary>
        /// Обработка вызова контекстного меню открытия выбранного файла как JSON
        /// </summary>
        private void openAsJsonToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FileTreeNode node = (FileTreeNode)filesTree.SelectedNode;
            if (node != null)
            {
                if (node.IsFile)
                {
                    string fullfilename = node.FullObjectPath;

                    // Same duplicate check as the double-click handler, but a new file is opened
                    // with json = true, so plugins are bypassed.
                    foreach (JsonForm f in MdiChildren.Where(c => c.GetType() == typeof(JsonForm)))
                    {
                        if (f.File.FullPath == fullfilename)
                        {
                            f.Focus();
                            return;
                        }
                    }
                    FileOpen(fullfilename, true);
                }
            }
        }
    }
}
