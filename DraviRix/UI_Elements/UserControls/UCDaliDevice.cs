using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DraviRix.Dali;

namespace DraviRix.UI_Elements.UserControls
{
    /// <summary>
    /// A device tile of the commissioning canvas: its name, and a button that takes it off the
    /// canvas. The tile's place is its Position.
    /// </summary>
    public class UCDaliDevice : UserControl, IDaliDevice
    {
        protected readonly IDaliSystem system;
        protected readonly Label label = new Label { Location = new Point(3, 3), AutoSize = true };
        protected readonly FlowLayoutPanel buttons = new FlowLayoutPanel { Location = new Point(0, 40), Size = new Size(150, 29) };

        public UCDaliDevice(IDali dali, IDaliSystem system, string name)
        {
            Dali = dali;
            this.system = system;
            Name = label.Text = name;
            Size = new Size(150, 70);
            BorderStyle = BorderStyle.FixedSingle;
            AddButton("Remove", (s, e) => system.RemoveDevice(this));
            Controls.AddRange(new Control[] { label, buttons });
        }

        protected void AddButton(string text, EventHandler click)
        {
            Button button = new Button { Text = text, AutoSize = true };
            button.Click += click;
            buttons.Controls.Add(button);
        }

        public IDali Dali { get; private set; }

        public Point Position
        {
            get { return Location; }
            set { Location = value; }
        }

        public virtual void Remove()
        {
        }
    }

    /// <summary>
    /// An adaptor tile. Scan looks for control gear at each short address of the adaptor's bus and
    /// puts each one found, and the groups it belongs to, on the canvas.
    /// </summary>
    public class UCDaliAdaptor : UCDaliDevice, IDaliAdaptor
    {
        public UCDaliAdaptor(IDali dali, IDaliSystem system) : base(dali, system, dali.ResourceDescription)
        {
            AddButton("Scan", (s, e) => Scan());
        }

        private void Scan()
        {
            DaliFunctional func = new DaliFunctional(Dali);
            for (byte shortAddress = (byte)DaliAddress.SHORT_0; shortAddress <= (byte)DaliAddress.SHORT_63; shortAddress += 2)
            {
                if (func.Query(DaliUtils.SetAddress(new Dali_QUERY_CONTROL_GEAR(), shortAddress)) == -1)
                    continue;
                IDaliBallast ballast = system.AddBallast(Dali, (DaliAddress)shortAddress);
                int groups0to7 = func.Query(DaliUtils.SetAddress(new Dali_QUERY_GROUPS_0_7(), shortAddress));
                int groups8to15 = func.Query(DaliUtils.SetAddress(new Dali_QUERY_GROUPS_8_15(), shortAddress));
                int groups = (groups0to7 < 0 ? 0 : groups0to7) | (groups8to15 < 0 ? 0 : groups8to15 << 8);
                for (int group = 0; group < 16; group++)
                {
                    if ((groups & (1 << group)) != 0)
                        system.AddGroup(Dali, ballast, (DaliAddress)((int)DaliAddress.GROUP_0 + 2 * group));
                }
            }
        }

        /// <summary>The canvas started the adaptor; it stops when its tile goes.</summary>
        public override void Remove()
        {
            Dali.Stop();
        }
    }

    /// <summary>
    /// A ballast tile; the canvas acts on the ballasts whose box is ticked.
    /// </summary>
    public class UCDaliBallast : UCDaliDevice, IDaliBallast
    {
        public CheckBox checkBoxBallastSelected = new CheckBox { Location = new Point(3, 20), Text = "Selected", AutoSize = true };
        private DaliAddress address;

        public UCDaliBallast(IDali dali, IDaliSystem system, DaliAddress address) : base(dali, system, address.ToString())
        {
            Controls.Add(checkBoxBallastSelected);
            Address = address;
        }

        public DaliAddress Address
        {
            get { return address; }
            set { address = value; Name = label.Text = value.ToString(); }
        }
    }

    /// <summary>
    /// A group tile with the ballasts that belong to the group.
    /// </summary>
    public class UCDaliGroup : UCDaliDevice, IDaliGroup
    {
        private readonly List<IDaliBallast> ballasts = new List<IDaliBallast>();

        public UCDaliGroup(IDali dali, IDaliSystem system, DaliAddress groupAddress) : base(dali, system, groupAddress.ToString())
        {
            GroupAddress = groupAddress;
        }

        public DaliAddress GroupAddress { get; private set; }

        public Ballast[] Ballasts
        {
            get { return ballasts.Select(b => new Ballast(b.Position, b.Name, b.Address, b.Dali.ResourceDescription)).ToArray(); }
        }

        public void AddBallast(IDaliBallast ballast)
        {
            if (ballasts.Contains(ballast))
                return;
            ballasts.Add(ballast);
            label.Text = Name + ": " + string.Join(", ", ballasts.Select(b => b.Name));
        }
    }
}
