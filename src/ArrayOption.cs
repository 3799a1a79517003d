// Drawing choices for ArrayAttribute.
public enum ArrayOption {
	DefaultDrawer
}
