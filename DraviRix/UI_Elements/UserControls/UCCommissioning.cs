/*
 * Keeps a canvas panel (panelDali) whose child controls are the tiles for adaptors, ballasts and
 * groups, and uses that panel as the only store: every lookup, selection, layout and removal scans
 * panelDali.Controls. Adaptors come from a selection dialog or the Dali property. Ballast and
 * group tiles are created by AddBallast and AddGroup, which reuse a matching tile when one exists.
 * Save writes the tiles' positions, names, addresses and resources to XML, and RecallFrom rebuilds
 * tiles from such a file. The buttons on the right send commands to ballasts whose selection
 * checkbox is ticked, through the adaptor interfaces the tiles hold.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DraviRix.Dali;
using DraviRix.Generic;
using DraviRix.Utilities;

namespace DraviRix.UI_Elements.UserControls
{
    public partial class UCCommissioning : System.Windows.Forms.UserControl,IDaliSystem
    {
        
        /// <summary>
        /// Tiles per row used by Organize. It starts at max_x (5), and textBoxMaxX_TextChanged
        /// keeps it at 1 or more.
        /// </summary>
        private uint MaxX=max_x;
        private const uint max_x = 5;


        /// <summary>
        /// Adaptor supplied through the Dali property. The Current adaptor button adds it, and
        /// buttonNewAdaptor_Click reuses it when the dialog picks the same resource.
        /// </summary>
        private IDali dali;

        public UCCommissioning()
        {
            InitializeComponent();
            // TextChanged is already wired by InitializeComponent, so this assignment runs
            // textBoxMaxX_TextChanged, which parses "5" back into MaxX.
            textBoxMaxX.Text = MaxX.ToString();
            // Stays hidden until a non-null IDali is assigned through the Dali property.
            buttonCurrentAdaptor.Visible = false;
            buttonNewAdaptorTop = buttonNewAdaptor.Top;
        }

        public IDali Dali
        {
            get { return dali; }
            // A non-null value shows the Current adaptor button and puts the New adaptor button
            // back at its recorded Top. A null value only clears the field; the button keeps
            // whatever visibility it had. No tile is added here.
            set
            {
                dali = value;
                if (dali != null)
                {
                    buttonNewAdaptor.Top = buttonNewAdaptorTop;
                    buttonCurrentAdaptor.Visible = true;
                }
            }
        }
        private int buttonNewAdaptorTop;
        private void buttonNewAdaptor_Click(object sender, EventArgs e)
        {
            // The adaptor list sits next to the executable under the same name with an xml
            // extension, e.g. App.exe becomes App.xml.
            string adaptorListFile = System.IO.Path.ChangeExtension(Application.ExecutablePath, "xml");

            IDali selectedDali = null;

            if (Dialogs.DaliSelectionDialog(adaptorListFile, ref selectedDali) == DialogResult.OK)
            {
                // When the chosen resource matches the current adaptor, the existing dali instance
                // is used, so that resource keeps a single interface object rather than getting a
                // second one from the dialog.
                if (dali != null && selectedDali.ResourceDescription == dali.ResourceDescription)
                    AddAdaptor(dali);
                else
                    AddAdaptor(selectedDali);
                
            }
        }
        /// <summary>
        /// Calls Remove on each device tile but leaves the tiles in the panel.
        /// </summary>
        public void Shutdown()
        {
            
            foreach (Control control in panelDali.Controls)
                if (control is IDaliDevice) (control as IDaliDevice).Remove();
            
        }
        private void buttonOrganize_Click(object sender, EventArgs e)
        {
            Organize();
        }
        private void textBoxMaxX_TextChanged(object sender, EventArgs e)
        {
            uint val;
            // A failed parse leaves val at 0. Empty, negative or non-numeric text, e.g. "abc" or
            // "-2", therefore gives MaxX 1, while "3" gives 3.
            uint.TryParse(textBoxMaxX.Text,out val);
            MaxX = System.Math.Max(val, 1);
        }
        /// <summary>
        /// A ballast is identified by its address together with its adaptor's ResourceDescription,
        /// and an existing tile is returned unchanged. This lets RecallFrom and AddGroup call it
        /// repeatedly without duplicates.
        /// </summary>
        public IDaliBallast AddBallast(IDali dali,DaliAddress address)
        {
            foreach (Control control in panelDali.Controls)
                if ((control is IDaliBallast)
                    && (control as IDaliBallast).Address == address
                    && (control as IDaliBallast).Dali.ResourceDescription == dali.ResourceDescription)
                    return control as IDaliBallast;



            Control newBallast = new UCDaliBallast(dali,this, address);
            newBallast.Visible = true;

            panelDali.Controls.Add(newBallast);
            // BringToFront moves the tile to index 0 of panelDali.Controls, so later scans
            // (Organize, Save, the selection lists) meet the newest tiles first.
            newBallast.BringToFront();

            return newBallast as IDaliBallast;
        }
        /// <summary>
        /// Groups match on GroupAddress alone. A tile with that address is reused whatever its
        /// adaptor, and the given dali is used only when a new tile must be created. The ballast is
        /// added to the tile in both cases.
        /// </summary>
        public IDaliGroup AddGroup(IDali dali, IDaliBallast ballast, DaliAddress groupAddress)
        {
            foreach (Control control in panelDali.Controls)
                if ((control is IDaliGroup)
                    && (control as IDaliGroup).GroupAddress == groupAddress )
                {
                    (control as IDaliGroup).AddBallast(ballast);
                    return control as IDaliGroup;
                }



            Control newGroup = new UCDaliGroup(dali, this, groupAddress);
            (newGroup as IDaliGroup).AddBallast(ballast);
            newGroup.Visible = true;

            panelDali.Controls.Add(newGroup);
            newGroup.BringToFront();

            return newGroup as IDaliGroup;
        }
        /// <summary>
        /// Starts the adaptor before building its tile. There is no duplicate check, so adding the
        /// same adaptor twice gives two tiles. A null dali adds nothing and returns null.
        /// </summary>
        public IDaliAdaptor AddAdaptor(IDali dali)
        {
            if (dali !=null)
            {
                dali.Start();
                Control newAdaptor = new UCDaliAdaptor(dali,this);
                newAdaptor.Visible = true;

                panelDali.Controls.Add(newAdaptor);
                newAdaptor.BringToFront();

                return newAdaptor as IDaliAdaptor;
            }
            return null;
        }
        /// <summary>
        /// Matches the concrete UCDaliBallast type to reach its checkbox, while the Ballasts
        /// property matches on the IDaliBallast interface.
        /// </summary>
        public void SelectAllDaliBallasts()
        {
            foreach (Control control in panelDali.Controls)
                if (control is UCDaliBallast)
                    (control as UCDaliBallast).checkBoxBallastSelected.Checked = true;
        }
        public void UnselectAllDaliBallasts()
        {
            foreach (Control control in panelDali.Controls)
                if (control is UCDaliBallast)
                    (control as UCDaliBallast).checkBoxBallastSelected.Checked = false;
        }
        /// <summary>
        /// Returns an empty array, never null, when nothing is ticked. The order follows
        /// panelDali.Controls.
        /// </summary>
        public IDaliBallast[] GetSelectedDaliBallasts()
        {
            List<IDaliBallast> selected = new List<IDaliBallast>();

            foreach (Control control in panelDali.Controls)
                if (control is UCDaliBallast)
                    if ((control as UCDaliBallast).checkBoxBallastSelected.Checked)
                    selected.Add(control as IDaliBallast);


            return selected.ToArray();
        }
        /// <summary>
        /// Each of these properties builds a new array on every read. Callers therefore get a
        /// snapshot that is unaffected by later removals from the panel.
        /// </summary>
        public IDaliDevice[] Devices
        {
            get
            {
                List<IDaliDevice> devs = new List<IDaliDevice>();

                foreach (Control control in panelDali.Controls)
                    if (control is IDaliDevice
                        ) devs.Add(control as IDaliDevice);

                return devs.ToArray();
            }
        }
        public IDaliAdaptor[] Adaptors
        {
            get
            {
                List<IDaliAdaptor> adaptors = new List<IDaliAdaptor>();

                foreach (Control control in panelDali.Controls)
                    if (control is IDaliAdaptor
                        ) adaptors.Add(control as IDaliAdaptor);

                return adaptors.ToArray();
            }
        }
        public IDaliGroup[] Groups
        {
            get
            {
                List<IDaliGroup> groups = new List<IDaliGroup>();

                foreach (Control control in panelDali.Controls)
                    if (control is IDaliGroup
                        ) groups.Add(control as IDaliGroup);

                return groups.ToArray();
            }
        }
        public IDaliBallast[] Ballasts
        {
            get
            {
                List<IDaliBallast> ballasts = new List<IDaliBallast>();

                foreach (Control control in panelDali.Controls)
                    if (control is IDaliBallast
                        ) ballasts.Add(control as IDaliBallast);

                return ballasts.ToArray();
            }
        }
        /// <summary>
        /// Removing an adaptor also removes every device tile whose Dali has the same
        /// ResourceDescription, that is its ballasts, its groups and any other tile for that
        /// resource. Any other device removes only its own tile. Controls are gathered first so
        /// panelDali.Controls is not changed while it is being enumerated.
        /// </summary>
        public void RemoveDevice(IDaliDevice device)
        {
            List<Control> toBeRemovedControls = new List<Control>();
            if (device is IDaliAdaptor)
            {
                foreach (Control control in panelDali.Controls)
                    if (control is IDaliDevice)
                        {
                            // Reference comparison between the passed device and the control.
                            if (device == control) toBeRemovedControls.Add(control);
                            else if ((control as IDaliDevice).Dali.ResourceDescription == device.Dali.ResourceDescription)
                            {
                                toBeRemovedControls.Add(control);
                            }
                        }
            }
            else
            {

                foreach (Control control in panelDali.Controls)
                    if (control is IDaliDevice
                        && (control as IDaliDevice) == device)
                    {
                                toBeRemovedControls.Add(control);
                                break;
                    }
            }

            // Each device gets its Remove call before its tile leaves the panel.
            foreach (Control control in toBeRemovedControls)
            {
                (control as IDaliDevice).Remove();
                panelDali.Controls.Remove(control);
            }
                
        }
        /// <summary>
        /// Iterates a snapshot from Adaptors, so removals inside RemoveDevice do not disturb the
        /// loop. An adaptor already removed along with an earlier one sharing its resource finds
        /// nothing left to remove.
        /// </summary>
        public void RemoveAdaptors()
        {
            
            foreach (IDaliAdaptor adaptor in Adaptors)
                RemoveDevice(adaptor);

        }
        /// <summary>
        /// Removes every ballast tile, on any adaptor, and leaves adaptor and group tiles in place.
        /// </summary>
        public void RemoveBallasts()
        {
            List<Control> toBeRemovedControls = new List<Control>();

            foreach (Control control in panelDali.Controls)
                if (control is IDaliBallast)
                    toBeRemovedControls.Add(control);
            

            foreach (Control control in toBeRemovedControls)
            {
                (control as IDaliDevice).Remove();
                panelDali.Controls.Remove(control);
            }
            
        }
        /// <summary>
        /// Same pattern as RemoveBallasts, restricted to group tiles.
        /// </summary>
        public void RemoveGroups()
        {
            List<Control> toBeRemovedControls = new List<Control>();

            foreach (Control control in panelDali.Controls)
                if (control is IDaliGroup)
                    toBeRemovedControls.Add(control);


            foreach (Control control in toBeRemovedControls)
            {
                (control as IDaliDevice).Remove();
                panelDali.Controls.Remove(control);
            }
        }

        /// <summary>
        /// Lays tiles out on a uniform grid. Adaptors come first, then ballasts, then groups, and
        /// all three continue along the same rows.
        /// </summary>
        public void Organize()
        {
            int x = 0;
            int y = 0;
            int wMax = 0;
            int hMax = 0;

            // The cell size is the widest and tallest device tile, plus a 5 pixel gap.
            foreach (Control control in panelDali.Controls)
                if (control is IDaliDevice)
                {
                    wMax = Math.Max(wMax, (control as IDaliDevice).Width);
                    hMax = Math.Max(hMax, (control as IDaliDevice).Height);
                }

            foreach (Control control in panelDali.Controls)
                if (control is IDaliAdaptor)
                {
                    (control as IDaliDevice).Position = new Point(x * (wMax + 5) + 5, y * (hMax + 5) + 5);
                    x++;
                    if (x >= MaxX)
                    {
                        y++;
                        x = 0;
                    }
                }

            // x and y carry on from the adaptor loop, so ballasts fill the rest of the current row
            // rather than starting a new one.
            foreach (Control control in panelDali.Controls)
                if (control is IDaliBallast)
                {
                    (control as IDaliDevice).Position = new Point(x * (wMax + 5) + 5, y * (hMax + 5) + 5);
                    x++;
                    if (x >= MaxX)
                    {
                        y++;
                        x = 0;
                    }
                }

            foreach (Control control in panelDali.Controls)
                if (control is IDaliGroup)
                {
                    (control as IDaliDevice).Position = new Point(x * (wMax + 5) + 5, y * (hMax + 5) + 5);
                    x++;
                    if (x >= MaxX)
                    {
                        y++;
                        x = 0;
                    }
                }
            
        }
        /// <summary>
        /// Takes one snapshot of each device kind. Each group also records its ballasts from
        /// group.Ballasts. The three arrays are written as one Sys object through XmlStreamer.
        /// </summary>
        private void Save(string filename)
        {
            
           



            List<Adaptor> adaptors = new List<Adaptor>();
            foreach (IDaliAdaptor adaptor in Adaptors) adaptors.Add(new Adaptor(adaptor.Position, adaptor.Name, adaptor.Dali.ResourceDescription));

            List<Ballast> ballasts = new List<Ballast>();
            foreach (IDaliBallast ballast in Ballasts) ballasts.Add(new Ballast(ballast.Position, ballast.Name, ballast.Address, ballast.Dali.ResourceDescription));

            List<Group> groups = new List<Group>();
            foreach (IDaliGroup group in Groups) groups.Add(new Group(group.Position, group.Name, group.GroupAddress, group.Dali.ResourceDescription, group.Ballasts));

           


            XmlStreamer<Sys>.ToXmlFile(new Sys(adaptors.ToArray(),ballasts.ToArray(),groups.ToArray()), filename);
        }
        /// <summary>
        /// Adds to whatever is already on the panel and clears nothing. Adaptor tiles are created
        /// afresh each time, so loading a file twice duplicates adaptors, while AddBallast and
        /// AddGroup reuse matching tiles. A null result from reading the file does nothing.
        /// </summary>
        private void RecallFrom(string filename)
        {
            Sys sys = XmlStreamer<Sys>.FromXmlFile(filename);
            if (sys != null)
            {
                if (sys.Adaptors != null)
                {
                    foreach (Adaptor adapt in sys.Adaptors)
                    {
                            AddAdaptor(DaliFactory.Instance.GetIDali(adapt.DaliResource)).Position = adapt.position;
                    }
                }
                
                if (sys.Ballasts != null)
                {
                    foreach (Ballast ballast in sys.Ballasts)
                    {
                        // Adapters are recreated before ballasts, and each resource is resolved
                        // again through DaliFactory.
                        AddBallast(DaliFactory.Instance.GetIDali(ballast.DaliResource), ballast.Address).Position = ballast.position;
                    }
                }

                if (sys.Groups != null)
                {
                    foreach (Group group in sys.Groups)
                    {

                        // A group tile is made or found through its ballasts, so a group saved
                        // with no ballasts produces no tile. AddBallast returns the existing tile
                        // for ballasts loaded above. The group's position is reapplied on each
                        // pass with the same value.
                        foreach (Ballast ballast in group.ballasts)
                        {
                            AddGroup(DaliFactory.Instance.GetIDali(group.DaliResource), AddBallast(DaliFactory.Instance.GetIDali(ballast.DaliResource), ballast.Address), group.GroupAddress).Position = group.position;
                        }
                    }
                }
            }

            
        }

        private void buttonSaveTo_Click(object sender, EventArgs e)
        {
            // Cancelling the dialog leaves everything unchanged. DefaultExt appends .xml when the
            // user types a name without one.
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.DefaultExt = "xml";
            sfd.Filter = "xml files(*.xml)|*.xml";

            if (sfd.ShowDialog()== DialogResult.OK)
            {
                Save(sfd.FileName);
            }
        }

        private void buttonRecallFrom_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.DefaultExt = "xml";
            ofd.Filter = "xml files(*.xml)|*.xml";

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                RecallFrom(ofd.FileName);
            }
        }

        /// <summary>
        /// Adds another tile for the property's adaptor on every click. The button only becomes
        /// visible once the Dali property has been set to a non-null value.
        /// </summary>
        private void buttonCurrentAdaptor_Click(object sender, EventArgs e)
        {
            AddAdaptor(dali);
        }

        /// <summary>
        /// For each selected ballast the level is loaded into the data transfer register, then the
        /// store command for the chosen scene is sent. Commands go through the adaptor that the
        /// ballast tile belongs to.
        /// </summary>
        private void buttonStoreAsSceneLevel_Click(object sender, EventArgs e)
        {
            IDaliBallast[] ballasts = GetSelectedDaliBallasts();
            if (ballasts.Length == 0)
            {
                MessageBox.Show("Zero dali ballasts selected", "[Info]", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (comboBoxScene.Text =="")
            {
                MessageBox.Show("Please select scene", "[Info]", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // The control's Maximum is 255 and its Minimum keeps the default of 0, so the byte
            // cast below does not wrap.
            int level = int.Parse(numericUpDownLevel.Text);

            foreach (IDaliBallast ballast in ballasts)
            {
                // The level must be in the data transfer register before the store command,
                // because that command stores the register's contents.
                DaliUtils.SetOpcode(new Dali_DATA_TRANSFER_REGISTER(), (byte)level).Write(ballast.Dali);
                // The command class is looked up by name, e.g. "SCENE_3" gives
                // "DraviRix.Dali.Dali_STORE_DTR_AS_SCENE_3". An unknown name gives null and that
                // ballast is skipped silently.
                IDaliObject storeSceneCommand = DaliUtils.CreateDaliObjectFromName("DraviRix.Dali.Dali_STORE_DTR_AS_" + comboBoxScene.Text);
                
                if (storeSceneCommand != null)
                {
                    storeSceneCommand.Address = (byte)ballast.Address;
                    storeSceneCommand.Write(ballast.Dali);
                }
            }
            
        }

        private void buttonSwitchShortAddress_Click(object sender, EventArgs e)
        {
            
            // Both addresses are swapped through ballasts[0].Dali, so the two ballasts are handled
            // as sitting on that one adaptor.
            IDaliBallast[] ballasts = GetSelectedDaliBallasts();
            if (ballasts.Length != 2)
            { 
                MessageBox.Show("This functions needs exactly 2 selected dali ballasts", "[Info]", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // The sink is attached only for this call, so messages logged during the swap appear
            // as message boxes.
            Logger.Instance.AddSink(new LogSink(Log));
            if (new DaliFunctional(ballasts[0].Dali).SwitchShortAddresses(ballasts[0].Address, ballasts[1].Address))
            {
                // On success the two tiles exchange positions on the canvas. Their Address
                // properties are left as they were.
                System.Drawing.Point firstPosition = ballasts[0].Position;
                ballasts[0].Position = ballasts[1].Position;
                ballasts[1].Position = firstPosition;

            }
            Logger.Instance.RemoveSink(new LogSink(Log));
            
        }
        /// <summary>
        /// Messages with Severity.none are dropped. All others are shown with the severity and
        /// origin in the caption.
        /// </summary>
        private void Log(Severity severity,string origin,string logMessage)
        {
            if (severity != Severity.none)
                MessageBox.Show(logMessage, severity.ToString() + " [" + origin + "]", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void buttonChangeToShortAddress_Click(object sender, EventArgs e)
        {
            
                DaliAddress addr;
                byte newShortAddress;

                IDaliBallast[] ballasts = GetSelectedDaliBallasts();
                if (ballasts.Length == 0)
                {
                    MessageBox.Show("Zero dali ballasts selected", "[Info]", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // Any selection of more than one ballast is refused after the message, so the loop
                // below runs for exactly one ballast.
                if (ballasts.Length > 1)
                {
                    MessageBox.Show("More than one dali ballast selected. Are you sure you want to give the same short address to all of selected ballasts?", "[Info]", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                if (comboBoxShortAddress.Text == "")
                {
                    MessageBox.Show("Please select short address", "[Info]", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                foreach (IDaliBallast ballast in ballasts)
                {
                    // The combo text is parsed as a DaliAddress enum name, e.g. "SHORT_5", and its
                    // numeric value becomes the byte sent on the bus.
                    addr = (DaliAddress)(Enum.Parse(typeof(DraviRix.Dali.DaliAddress), comboBoxShortAddress.SelectedItem.ToString()));
                    newShortAddress = (byte)addr;

                    // The target address is queried before anything is written. Any reply other
                    // than -1 is treated as another ballast already using it, and the user can
                    // stop there.
                    if (((int)DaliUtils.SetAddress(new Dali_QUERY_CONTROL_GEAR(), newShortAddress).Read(ballast.Dali, 0)) != -1)
                    if (!UserInput.YesNoBox("User Choice","Duplicate at selected short address found. Do you want to continue?")) return; 
                    
                    // The register is loaded with the enum value plus one, then the store command
                    // goes to the ballast's current address so it takes the new value.
                    DaliUtils.SetOpcode(new Dali_DATA_TRANSFER_REGISTER(), (byte)(newShortAddress + 1)).Write(ballast.Dali);
                    DaliUtils.SetAddress(new Dali_STORE_DTR_AS_SHORT_ADDRESS(), (byte)ballast.Address).Write(ballast.Dali);

                    // Every ticked ballast tile gets the new address. Only one can be ticked at
                    // this point, so this updates the tile just programmed.
                    foreach (Control control in panelDali.Controls)
                        if (control is UCDaliBallast)
                            if ((control as UCDaliBallast).checkBoxBallastSelected.Checked)
                            {
                                (control as UCDaliBallast).Address = addr;
                            }
                }
        }

            private void buttonAddToGroup_Click(object sender, EventArgs e)
        {
            // Same selection and empty-combo checks as the scene button. Neither button checks
            // that the selected ballasts share an adaptor.
            IDaliBallast[] ballasts = GetSelectedDaliBallasts();
            if (ballasts.Length == 0)
            {
                MessageBox.Show("Zero dali ballasts selected", "[Info]", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (comboBoxGroup.Text == "")
            {
                MessageBox.Show("Please select group", "[Info]", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            foreach (IDaliBallast ballast in ballasts)
            {
                // The same name lookup, e.g. "GROUP_2" gives "DraviRix.Dali.Dali_ADD_TO_GROUP_2".
                // This only sends commands; no group tile is created or changed.
                IDaliObject addToGroupCommand = DaliUtils.CreateDaliObjectFromName("DraviRix.Dali.Dali_ADD_TO_" + comboBoxGroup.Text);

                // An unknown group name yields null, and that ballast is skipped without a
                // message.
                if (addToGroupCommand != null)
                {
                    addToGroupCommand.Address = (byte)ballast.Address;
                    addToGroupCommand.Write(ballast.Dali);
                }
            }
        }

        /// <summary>
        /// The Select All and Select None buttons only tick or clear the ballast checkboxes.
        /// Adaptor and group tiles are not affected.
        /// </summary>
        private void buttonSelectAll_Click(object sender, EventArgs e)
        {
            SelectAllDaliBallasts();
        }

        private void buttonSelectNone_Click(object sender, EventArgs e)
        {
            UnselectAllDaliBallasts();
        }
    }
}
