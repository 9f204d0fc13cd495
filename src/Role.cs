public enum Role{Player,YuRou}
