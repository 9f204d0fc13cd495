/// <summary>
/// Builds a fixed catalogue of twenty tool records when constructed and exposes it through the
/// public tools array. The constructor creates one ToolInfo per ToolType value from TOOL1 to
/// TOOL20, sets its fields, and stores it at the slot one below the tool's number, so TOOL1 sits at
/// index 0 and TOOL20 at index 19. Callers read the array after construction; nothing in this class
/// changes it afterwards.
/// </summary>
public class AllTools
{
	/// <summary>
	/// Holds the twenty entries filled by the constructor; position follows tool number minus one,
	/// so any code that looks a tool up by index relies on that order.
	/// </summary>
	public ToolInfo[] tools;

	public AllTools()
	{
		// The length of 20 matches the twenty assignments below, so every slot from 0 to 19 is
		// filled; adding a tool means raising this size too, or the new store throws
		// IndexOutOfRangeException.
		this.tools = new ToolInfo[20];
		// A fresh ToolInfo is made before each entry, and its fields are set in the same order,
		// ayr through ayx, every time.
		ToolInfo toolInfo = new ToolInfo();
		toolInfo.ayr = ToolType.TOOL1;
		toolInfo.ays = "TOOL1";
		toolInfo.ayt = "001";
		toolInfo.ayu = "TOOL1";
		toolInfo.ayv = "30000921242001";
		toolInfo.ayw = 6.0;
		toolInfo.ayx = 0.0;
		this.tools[0] = toolInfo;
		toolInfo = new ToolInfo();
		toolInfo.ayr = ToolType.TOOL2;
		toolInfo.ays = "TOOL2";
		toolInfo.ayt = "002";
		toolInfo.ayu = "TOOL2";
		toolInfo.ayv = "30000921242002";
		toolInfo.ayw = 12.0;
		toolInfo.ayx = 0.0;
		this.tools[1] = toolInfo;
		toolInfo = new ToolInfo();
		toolInfo.ayr = ToolType.TOOL3;
		toolInfo.ays = "TOOL3";
		toolInfo.ayt = "003";
		toolInfo.ayu = "TOOL3";
		toolInfo.ayv = "30000921242003";
		toolInfo.ayw = 18.0;
		toolInfo.ayx = 0.0;
		this.tools[2] = toolInfo;
		toolInfo = new ToolInfo();
		toolInfo.ayr = ToolType.TOOL4;
		toolInfo.ays = "TOOL4";
		toolInfo.ayt = "004";
		toolInfo.ayu = "TOOL4";
		toolInfo.ayv = "30000921242004";
		toolInfo.ayw = 2.0;
		toolInfo.ayx = 0.0;
		this.tools[3] = toolInfo;
		toolInfo = new ToolInfo();
		toolInfo.ayr = ToolType.TOOL5;
		toolInfo.ays = "TOOL5";
		toolInfo.ayt = "005";
		toolInfo.ayu = "TOOL5";
		toolInfo.ayv = "30000921242005";
		toolInfo.ayw = 2.0;
		toolInfo.ayx = 0.0;
		this.tools[4] = toolInfo;
		toolInfo = new ToolInfo();
		toolInfo.ayr = ToolType.TOOL6;
		toolInfo.ays = "TOOL6";
		toolInfo.ayt = "006";
		toolInfo.ayu = "TOOL6";
		toolInfo.ayv = "30000921242006";
		toolInfo.ayw = 2.0;
		toolInfo.ayx = 0.0;
		this.tools[5] = toolInfo;
		toolInfo = new ToolInfo();
		toolInfo.ayr = ToolType.TOOL7;
		toolInfo.ays = "TOOL7";
		toolInfo.ayt = "007";
		toolInfo.ayu = "TOOL7";
		toolInfo.ayv = "30000921242007";
		toolInfo.ayw = 2.0;
		// TOOL7 is the first entry with a nonzero ayx; only TOOL7, TOOL8 and TOOL10 through TOOL14
		// get nonzero values, and every other entry gets 0.0.
		toolInfo.ayx = 2.0E+04;
		this.tools[6] = toolInfo;
		toolInfo = new ToolInfo();
		toolInfo.ayr = ToolType.TOOL8;
		toolInfo.ays = "TOOL8";
		toolInfo.ayt = "008";
		toolInfo.ayu = "TOOL8";
		toolInfo.ayv = "30000921242008";
		toolInfo.ayw = 12.0;
		toolInfo.ayx = 8.0E+04;
		this.tools[7] = toolInfo;
		toolInfo = new ToolInfo();
		toolInfo.ayr = ToolType.TOOL9;
		toolInfo.ays = "TOOL9";
		toolInfo.ayt = "009";
		toolInfo.ayu = "TOOL9";
		toolInfo.ayv = "30000921242009";
		toolInfo.ayw = 12.0;
		toolInfo.ayx = 0.0;
		this.tools[8] = toolInfo;
		toolInfo = new ToolInfo();
		// TOOL10 through TOOL14 never set ayv, so those five entries keep whatever default
		// ToolInfo gives that field, and code reading ayv must allow for it.
		toolInfo.ayr = ToolType.TOOL10;
		toolInfo.ays = "TOOL10";
		toolInfo.ayt = "010";
		toolInfo.ayu = "TOOL10";
		toolInfo.ayw = 20.0;
		toolInfo.ayx = 4.0E+05;
		this.tools[9] = toolInfo;
		toolInfo = new ToolInfo();
		toolInfo.ayr = ToolType.TOOL11;
		toolInfo.ays = "TOOL11";
		toolInfo.ayt = "011";
		toolInfo.ayu = "TOOL11";
		toolInfo.ayw = 30.0;
		toolInfo.ayx = 2.5E+05;
		this.tools[10] = toolInfo;
		toolInfo = new ToolInfo();
		toolInfo.ayr = ToolType.TOOL12;
		toolInfo.ays = "TOOL12";
		toolInfo.ayt = "012";
		toolInfo.ayu = "TOOL12";
		// TOOL12 has the smallest ayw, 0.1, while every other entry uses a whole number between
		// 2.0 and 30.0.
		toolInfo.ayw = 0.1;
		toolInfo.ayx = 10000.0;
		this.tools[11] = toolInfo;
		toolInfo = new ToolInfo();
		toolInfo.ayr = ToolType.TOOL13;
		toolInfo.ays = "TOOL13";
		toolInfo.ayt = "013";
		toolInfo.ayu = "TOOL13";
		toolInfo.ayw = 5.0;
		toolInfo.ayx = 1.0E+05;
		this.tools[12] = toolInfo;
		toolInfo = new ToolInfo();
		toolInfo.ayr = ToolType.TOOL14;
		toolInfo.ays = "TOOL14";
		toolInfo.ayt = "014";
		toolInfo.ayu = "TOOL14";
		toolInfo.ayw = 12.0;
		toolInfo.ayx = 2.5E+05;
		this.tools[13] = toolInfo;
		toolInfo = new ToolInfo();
		toolInfo.ayr = ToolType.TOOL15;
		toolInfo.ays = "TOOL15";
		toolInfo.ayt = "015";
		toolInfo.ayu = "TOOL15";
		// ayv is set again from TOOL15 onward and on each remaining entry through TOOL20.
		toolInfo.ayv = "30000921242010";
		toolInfo.ayw = 6.0;
		toolInfo.ayx = 0.0;
		this.tools[14] = toolInfo;
		toolInfo = new ToolInfo();
		toolInfo.ayr = ToolType.TOOL16;
		toolInfo.ays = "TOOL16";
		toolInfo.ayt = "016";
		toolInfo.ayu = "TOOL16";
		toolInfo.ayv = "30000921242011";
		toolInfo.ayw = 8.0;
		toolInfo.ayx = 0.0;
		this.tools[15] = toolInfo;
		toolInfo = new ToolInfo();
		toolInfo.ayr = ToolType.TOOL17;
		toolInfo.ays = "TOOL17";
		toolInfo.ayt = "017";
		toolInfo.ayu = "TOOL17";
		toolInfo.ayv = "30000921242012";
		toolInfo.ayw = 6.0;
		toolInfo.ayx = 0.0;
		this.tools[16] = toolInfo;
		toolInfo = new ToolInfo();
		toolInfo.ayr = ToolType.TOOL18;
		toolInfo.ays = "TOOL18";
		toolInfo.ayt = "018";
		toolInfo.ayu = "TOOL18";
		toolInfo.ayv = "30000921242013";
		toolInfo.ayw = 22.0;
		toolInfo.ayx = 0.0;
		this.tools[17] = toolInfo;
		toolInfo = new ToolInfo();
		toolInfo.ayr = ToolType.TOOL19;
		toolInfo.ays = "TOOL19";
		toolInfo.ayt = "019";
		toolInfo.ayu = "TOOL19";
		toolInfo.ayv = "30000921242014";
		toolInfo.ayw = 2.0;
		toolInfo.ayx = 0.0;
		this.tools[18] = toolInfo;
		toolInfo = new ToolInfo();
		toolInfo.ayr = ToolType.TOOL20;
		toolInfo.ays = "TOOL20";
		toolInfo.ayt = "020";
		toolInfo.ayu = "TOOL20";
		toolInfo.ayv = "30000921242015";
		toolInfo.ayw = 2.0;
		toolInfo.ayx = 0.0;
		// Index 19 is the last slot the 20-element array allows, so this entry completes the
		// table.
		this.tools[19] = toolInfo;
	}
}
